/*
 * Abstract base for park interaction AIs: subclasses implement start, end, availability and
 * approach position, while the base keeps the user key, callback and parameter, and rerolls mLRRnd
 * on each enable.
 */
using UnityEngine;

public abstract class ParkBaseAI : MonoBehaviour
{
	public LeftRightDef mLRRnd;

	protected string userKey;  //记录当前使用的PetData的UserId

	protected SimpleCall callBack;

	protected object param;

	/// <summary>
	/// 开始交互,容器保证不崩溃
	/// </summary>
	public abstract void StartAI(Transform tar, SimpleCall callBack, object param);

	/// <summary>
	/// 结束交互
	/// </summary>
	public abstract void EndAI();

	/// <summary>
	/// 检测是否能使用
	/// </summary>
	public abstract bool CanUse();

	/// <summary>
	/// 先移动到指定位置
	/// </summary>
	public abstract Vector3 PreStartPosition(Vector3 selfPos);

	public bool IsSelfUsing(string selfName)
	{
		return userKey == selfName;
	}

	private void OnEnable()
	{
		GetRandomLeftRight();
	}

	private LeftRightDef GetRandomLeftRight()
	{
		// Integer Random.Range excludes its maximum, so the cast value is 1 or 2.
		int intRandomResult = Random.Range(1, 3);
		mLRRnd = (LeftRightDef)intRandomResult;
		return mLRRnd;
	}
}

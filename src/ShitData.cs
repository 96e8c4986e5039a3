using UnityEngine;

/// <summary>
/// Marks one pet dropping by its id and where it lies in the scene.
/// </summary>
public class ShitData
{
	public int shitId;
	/// <summary>
	/// 拉屎的位置
	/// </summary>
	public Vector3 pos;
}

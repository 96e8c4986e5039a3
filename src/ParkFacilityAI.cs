using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// What the park's facilities (the ParkFacility...AI of xml/facilityCfg) share: one pet at a time
/// (its key, param, or the pet's name), the tap that sends the player's pet to it, and the end
/// that frees it and tells the caller.
/// </summary>
public abstract class ParkFacilityAI : ParkBaseAI
{
	public override void StartAI(Transform tar, SimpleCall callBack, object param)
	{
		userKey = param as string ?? tar.name;
		this.callBack = callBack;
		this.param = param;
		Use(tar);
	}

	/// <summary>
	/// The pet tar plays on the facility; EndAI when it is done.
	/// </summary>
	protected abstract void Use(Transform tar);

	public override void EndAI()
	{
		userKey = null;
		SimpleCall call = callBack;
		callBack = null;
		if (call != null)
		{
			call(param);
		}
	}

	public override bool CanUse()
	{
		return userKey == null;
	}

	protected void OnClick()
	{
		ParkMgr.i.UseFacility(this);
	}
}

/*
 * Shows a sickness progress bar that follows a pet's head. Open closes any earlier bar for the pet
 * first, since bars are named from its PetKey. It creates a new bar only for sick pets whose
 * sickSleepMinute is between 0 and 59. Once started, a coroutine checks every 60 seconds: at 60
 * minutes it sets health to 100, refreshes the pet, opens Birth and closes; while the pet is still
 * sick it redraws the bar; otherwise it closes.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
public class SickUI : YxBaseUI 
{
	#region 异步加载
	private PetData petData;
	public UIProgressBar progressBar; 
	private NNPetAI tarNai;
	
	public Transform parent;
	
	public GameObject goFollow;
	
	public static bool Open (NNPetAI tarNai)
	{
		if (tarNai == null)return false;

		DebugTool.LogError("=============================打开生病的:"+tarNai.mPetData.sickSleepMinute+", sickTime"+tarNai.mPetData.sickSleepTime);

		PetData petData = tarNai.mPetData;
		if(tarNai.GetFollowItem(GetName(tarNai.mPetData))!=null)
		{
			
            tarNai.GetFollowItem(GetName(tarNai.mPetData)).GetComponent<SickUI>().OnClose();
		}
		if (!petData.m_IsSick)
			return false;

		if(petData.m_IsSick)
		{
			if(petData.sickSleepMinute>=60 || petData.sickSleepMinute<0)
			{
				return false;
			}
		}
		GameObject itemPrefab = UnityTools.GetResources<GameObject> (UIConst.GetUIPath ("SickUI"),true);
		itemPrefab.transform.localPosition = Vector3.zero;
		itemPrefab.transform.parent = GlobalParameters.Instance.itemToFollow;
		itemPrefab.name = SickUI.GetName (petData);
		SickUI dataFollow = itemPrefab.GetComponent<SickUI>();
		if(dataFollow!=null)
        {
			dataFollow.tarNai = tarNai;
			dataFollow.petData = tarNai.mPetData;
		}
		tarNai.AddFollowItem(itemPrefab);
		return true;
	}
	
	void Start()
	{
		FreshLanguage ();
		init();
	}
	
	private void init()
	{
		UIFollowTarget.AddToPetHead(tarNai,goFollow,0,70);
		// Scale follows the pet but not below 0.6. Only the x scale is compared, and a smaller pet
		// gets a uniform 0.6.
		if(tarNai.transform.localScale.x < 0.6f)
		{
			parent.localScale = new Vector3 (0.6f,0.6f,0.6f);
		}else
		{
			parent.localScale = tarNai.transform.localScale;
		}
		
		InitTxt ();
		GameTool.SetActive(progressBar.gameObject,true);
		StartCoroutine (Call1Min ());
	}
	private void InitTxt ()
	{
		FreshProgressBar ();
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
	}

	private void FreshProgressBar()
	{
		if (petData == null || progressBar == null)
			return;
		// The bar fills over 60 minutes: for example, 30 minutes gives 0.5, and values outside 0
		// to 60 are clamped.
		progressBar.value = Mathf.Clamp01 (petData.sickSleepMinute*1.0f / 60);
		
		DebugTool.LogError("=============================刷新时间:"+petData.sickSleepMinute+", sickTime"+tarNai.mPetData.sickSleepTime+", progressBar.value"+progressBar.value);
	}
	
	IEnumerator Call1Min()
	{
		yield return new WaitForSeconds(60);
		if (petData == null)
		{
			OnClose();
			yield break;
		}
		if (petData.m_IsSick && petData.sickSleepMinute >= 60)
		{
			petData.m_health.mValue = 100;
			GameBridge.logicMgr.GetLogic<PetLogic>().Fresh(petData);
			Birth.Open(tarNai);
			OnClose();
		}else if(petData.m_IsSick)
		{
			FreshProgressBar();
			// The coroutine restarts itself for the next minute. This class only reads
			// sickSleepMinute and never changes it.
			StartCoroutine (Call1Min ());
		}
		else
		{
			OnClose();
		}
	}

	public void Fresh()
	{
		// A pet that is no longer sick stops the timer and removes the bar at once.
		if (!petData.m_IsSick)
		{
			StopAllCoroutines();
			OnClose();
		}
	}

	#endregion
	private void OnClose()
	{
		tarNai.RemoveFollowItem(gameObject);
		GameTool.SetActive(gameObject,false);
		GameTool.Destroy(this);
	}
	
	public static string GetName(PetData petData)
	{
		return "sick_"+petData.PetKey;
	}
}

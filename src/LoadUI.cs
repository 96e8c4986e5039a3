/*
 * Drives the startup loading screen. Awake starts the handshake with FreshUI as its callback. Each
 * time a LoadLogic stage finishes, FreshUI raises the progress target and starts the next stage,
 * again passing FreshUI, so the stages run one after another: handshake, root, login, resource
 * update, achievements, user data, bag, levels. Update moves the shown value toward the target
 * every frame, and once it reaches loadAllPer it enters the game and removes the screen. Platform
 * logins branch off after the root stage and rejoin through CallBackPlatLogin.
 */
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Plat;
using Newtonsoft.Json;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Game.Tool;


public class LoadUI : YxBaseUI  
{


	public UISprite loadProgressBg;

	public UIButton btnPlatLogin;

	public UILabel lab;

    public UILabel lblTips;//加载过程中提示信息
    private string[] tips;

    #region 加载条
    private string[] loadLvlArr;

    /// <summary>
    /// Shown progress on a 0 to loadAllPer scale. Starting at 1 while maxLoadedPer is 0 keeps
    /// Update idle until the handshake sets a target.
    /// </summary>
    private float loadPer = 1;

	private float loadAllPer = 1000;
    
    /// <summary>
    /// Progress targets indexed by loadStep. Each finished stage advances loadStep by one, so the
    /// levels stage reaches index 8 and the full 1000.
    /// </summary>
    private int[] loadStepPerArr = new int[]{
		10, 100, 300, 400, 500, 700, 800, 900, 1000
	};

    private float maxLoadedPer;

	private int _loadStep;

	public static bool isSwitchAccount = false;

	/// <summary>
	/// The setter clamps to the last index, so further increments keep the target at 1000 instead
	/// of reading past the array.
	/// </summary>
	private int loadStep
	{
		get{
			return _loadStep;
		}
		set{
			_loadStep = value;
			if ( _loadStep >= loadStepPerArr.Length) {
				_loadStep = loadStepPerArr.Length - 1;
			}
		}
	}
	#endregion

	public void Awake ()
	{
		FreshLanguage ();
		if (Global.i != null) {
			transform.parent = Global.i.transform;
		} else {
			DebugTool.LogError("===========================                            Global为空");
		}
		GameTool.SetActive (btnPlatLogin.gameObject, false);
		DebugTool.Log ( "[LoadUI.Awake] handshake .");
		lab.text = "0%";
		DebugTool.LogError("===========================                            HandShake");
		GetLogic<LoadLogic> ().HandShake (FreshUI);
		tips = LocalLang.LOADING_TIPS.Split('_');
        int tipIndex = CommonUtils.GetRandomInt(0, tips.Length);
        lblTips.text = tips[tipIndex];
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{ lab });
        GameTool.SetUILabelFont(new UILabel[]{ lblTips });
	}


	public void Update ()
	{
		// Moves 10 units per frame while more than 100 behind the target, otherwise 5. For
		// example, from 1 toward 100 the gap is 99, so 20 steps of 5 reach 101. The value can pass
		// the target by up to 9.
		if (loadPer < maxLoadedPer) {

			if (maxLoadedPer - loadPer > 100) {
				loadPer += 10;
			} else {
				loadPer += 5;
			}

			loadProgressBg.fillAmount = loadPer / loadAllPer;
			lab.text = ((int)(loadPer / loadAllPer * 100)).ToString () + "%";
		} else if (loadPer >= loadAllPer) {
			GetLogic<LoadLogic>().EnterGame();
			UIParent.RemoveUI<LoadUI>();
		}
	}
	
	private void UpdLoadingSprite ()
    {
    }

	public override void FreshUI(BaseDto dto)
	{
		base.FreshUI (dto);
		DebugTool.Log ( "[LoadUI.FreshUI] param.uiEvent : ", dto.exeEvt);
		object[] args = dto.uiCallbackParam as object[];
		if (args == null)
			return;
		// The first callback argument carries the finished stage; calls without an object[]
		// payload are ignored.
		var finishedStage =(LoadProgress)(int)args[0];
		DebugTool.LogError("=====================================================进度ui刷新进度 progress : ", finishedStage);
		switch (finishedStage) {
		case LoadProgress.HAND_SHAKE:
			loadStep ++;
			maxLoadedPer = loadStepPerArr [loadStep];
			GetLogic<LoadLogic> ().LoadRoot (FreshUI);
			break;
		case LoadProgress.LOADED_ROOT:
			DebugTool.LogError("==============================加载", YxPlat.GetCurrentPlatform().GetType().ToString(), ", paltCode:", YxPlat.GetPlat());
			// Platform-login branch. A pending account switch is handled first, then automatic
			// login; otherwise the platform login button is shown. Progress advances later, in
			// CallBackPlatLogin.
			if(YxPlat.GetCurrentPlatform().PlatLogin() == true)
			{
					if(isSwitchAccount)
					{
						isSwitchAccount = false;
						// For the platform code tested here, the stored platform token is sent as
						// both user name and password through a login sync event. The game center
						// view is requested five seconds later.
						if ("2300" == YxPlat.GetPlat()) {
							JSONObject obj = new JSONObject();
							obj.AddRecv("user_name",GlobalParameters.platToken);
							obj.AddRecv("pwd",GlobalParameters.platToken);
							dto.resposeJSON = obj;
							GameBridge.yxClient.DispatchEvent (YxEventType.LOGIN_SYNC,dto);
							StartCoroutine(WaitToShowGameCenter());
						} else {
							YxPlat.GetCurrentPlatform().SwitchAccount();
						}
					}else if(YxPlat.GetCurrentPlatform ().PlatAutoLogin ())
					{
						YxPlat.GetCurrentPlatform().Login();
					}
					else
					{

						PlatTools.InitPlatLoginSpr(btnPlatLogin);
						GameTool.SetActive (btnPlatLogin.gameObject, true);
					}
			} else if (YxPlat.GetCurrentPlatform ().WebPlat ()) {
				YxPlat.CallNativeJSON ("getToken", null);
			} else {
				loadStep ++;
				maxLoadedPer = loadStepPerArr [loadStep];
				GetLogic<LoadLogic> ().Login (FreshUI);
			}
			break;
		case LoadProgress.LOGIN:
			// A failed login opens LoginUI if it is not open; otherwise it alerts and resets that
			// UI's preLoginTime. Progress does not advance, so loading waits here.
			if(dto.IsFail)
			{
				if (null == UIParent.GetUI<LoginUI> ()) {
					UIParent.AddUIToLayer<LoginUI>(UILayerDef.TopLayer, false,null,null);
				} else {
					TipMgr.i.Alert (LocalLang.LOGIN_FAIL);
					if(UIParent.GetUI<LoginUI>()!=null)
						UIParent.GetUI<LoginUI>().preLoginTime = -9999;
				}
			}else
			{
				loadStep++;
				maxLoadedPer = loadStepPerArr[loadStep];
				GetLogic<LoadLogic>().UpdRes(FreshUI);
				if(UIParent.GetUI<LoginUI>()!=null)
					UIParent.GetUI<LoginUI>().GC();
			}
			break;
		case LoadProgress.UPD_RES_ING:
			var progress = (int)args[1];
			var total = (int)args[2];
			break;
		case LoadProgress.LOADED_UPD_RES:
			loadStep++;
			maxLoadedPer = loadStepPerArr[loadStep];
			GetLogic<LoadLogic>().GetAchieve(FreshUI);
			break;
		case LoadProgress.LOAD_ACHIEVE:
			loadStep++;
			maxLoadedPer = loadStepPerArr[loadStep];
			GetLogic<LoadLogic>().GetUserData(FreshUI);
			break;
		case LoadProgress.LOAD_USER:
			loadStep++;
			if(loadStep >= loadStepPerArr.Length)
				loadStep = loadStepPerArr.Length - 1;
			maxLoadedPer = loadStepPerArr[loadStep];
			GetLogic<LoadLogic>().GetBag(FreshUI);
			//好友系统
			FrdMgr.i.LoadFrdData(true);
			break;
		case LoadProgress.LOAD_BAG:
			loadStep++;
			if(loadStep >= loadStepPerArr.Length)
				loadStep = loadStepPerArr.Length - 1;
			maxLoadedPer = loadStepPerArr[loadStep];
            //UI之类的
			UIParent.AddUIToLayer<MenuUI> (UILayerDef.FullScreenLayer,false,null,null);
			UIParent.AddUIToLayer<MainUI> (UILayerDef.FullScreenLayer,false,null,null);
			NoticeUI.GenerateUI();
			GetLogic<LoadLogic>().LoadLvls(FreshUI);
			break;
		case LoadProgress.LOAD_LVL:
			loadStep ++;
			maxLoadedPer = loadStepPerArr [loadStep];
			break;
		}
		DebugTool.Log ( "[LoadUI.FreshUI] loadStep : ", loadStep);
	}

    /// <summary>
    /// 刻意延迟几秒后显示gc登录界面
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitToShowGameCenter()
    {
        yield return new WaitForSeconds(5f);
        YxPlat.CallNativeJSON("showGameCenter", null);    
    }

    public void OnClickPlatLogin ()
	{
		YxPlat.GetCurrentPlatform().Login();
	}

	/// <summary>
	/// Receives the platform login result, hides the button and logs in with its user_name and pwd.
	/// It then advances to the same step the non-platform path reaches after the root stage.
	/// </summary>
	public void CallBackPlatLogin (BaseDto dto)
	{
		DebugTool.LogError("=============================================登陆CallBackPlatLogin ", ", time:", DateTime.Now.ToString());
		GameTool.SetActive (btnPlatLogin.gameObject, false);
		string account = dto.resposeJSON.GetRecd<string>("user_name");
		string password = dto.resposeJSON.GetRecd<string>("pwd");
		GetLogic<LoadLogic>().Login(FreshUI,account, password);
		loadStep++;
		maxLoadedPer = loadStepPerArr [loadStep];
	}
}

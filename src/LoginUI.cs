/*
 * Runs the login screen's five panels: main menu, existing-account login, new-account form,
 * registration result and password recovery. Most handlers turn one panel on and the other four
 * off. Confirming a new account hides all five while the request runs. Each action checks its
 * inputs, fills a DTO and passes it to LoginLogic, which answers through the DTO's uiCallback.
 * Registration goes from OnClickNewConfirm to OnRegisterSuccessCallback, which pauses the game
 * until OnClickRegisterOK resumes it, removes this UI and hands the login progress to LoadUI.
 * Login and password recovery each keep the time of the last send, so repeated taps inside a short
 * window are refused.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;

public class LoginUI : YxBaseUI
{
	/************************************************************
	*  	ui component 												   *
	*************************************************************/

    // 公共部分
    public UILabel labelBtnExist;
    public UILabel labelBtnNew;
    public UILabel labelBtnMainQuit;
    public UILabel labelBtnEnter;
    public UILabel labelBtnBack;
    public UILabel labelBtnFind;

    public UILabel lbAccountTitle;
    public UILabel lbAccAcount;
    public UILabel lbAccPsw;
    public UIInput inputAccount;
    public UIInput inputPWD;

    //新建账户
    public UILabel lblNewTitle;
    public UILabel lblNewNickName;
    public UILabel lblNewGender;
    public UIInput inputNewNickName;
    public UIToggle toggleNewMale;
    public UIToggle toggleNewFemale;
    public UILabel lblNewBtnBack;
    public UILabel lblNewBtnConfirm;

    //注册成功
    public UILabel lblTitle;
    public UILabel lblPlate;
    public UILabel lblPlateVal;
    public UILabel lblItem;
    public UITexture[] itemIcons;
    public UILabel lblRegisterBtnOK;

    public UILabel lblFindTitle;
    public UILabel lblFindAccount;
    public UILabel lblFindPlate;
	public UILabel lblFindPsw;
	public UILabel lblFindPswRepeat;
	public UILabel lblFindBtnOK;
    public UILabel lblFindClose;
    public UILabel lblFindTips;
    
	public UIInput inputFindAccount;
    public UIInput inputFindPlate;
	public UIInput inputFindPsw;
	public UIInput inputFindPswRepeat;

	public Transform tfMain;
    public Transform tfNewAcount;
	public Transform tfAccount;
	public Transform tfRegisterEnd;
    public Transform tfFindPWD;

    public UIButton maleBtn;
    public UIButton femaleBtn;
    public UISprite maleSprite;
    public UISprite femaleSprite;

    public Transform tfPetParent;

	/************************************************************
	*  	data 												   *
	*************************************************************/
    private int gender = 2;
    public float preLoginTime = -9999;
    private float preFindTime = -1000.0f;

	/************************************************************
	*  method 													   *
	*************************************************************/


	//must be the first awake method
	void Awake(){
        // FreshLanguage runs first, so the labels and inputs have the current language's fonts
        // before their texts are assigned below.
        FreshLanguage();

        labelBtnNew.text = LocalLang.NEW_ACCOUNT;
        labelBtnExist.text = LocalLang.EXIST_ACCOUNT;
        labelBtnMainQuit.text = LocalLang.QUIT_GAME;
        labelBtnEnter.text = LocalLang.ENTER_GAME;
        labelBtnBack.text = LocalLang.BACK;
        labelBtnFind.text = LocalLang.FIND_PWD;

        lbAccountTitle.text = LocalLang.EXIST_ACCOUNT;
        lbAccAcount.text = LocalLang.ACCOUNT;
        lbAccPsw.text = LocalLang.PSW;

        lblTitle.text = LocalLang.REGISTER_SUCC;
        lblPlate.text = LocalLang.PLATE;
        lblItem.text = LocalLang.PRICE_ITEM;
        lblRegisterBtnOK.text = LocalLang.OKBTN;

        lblNewTitle.text = LocalLang.NEW_ACCOUNT;
        lblNewNickName.text = LocalLang.NICK_NAME;
        lblNewGender.text = LocalLang.GENDER;
        lblNewBtnBack.text = LocalLang.BACK;
        lblNewBtnConfirm.text = LocalLang.CONFIRM;
        inputNewNickName.defaultText = LocalLang.INPUT_HERE;

        lblFindTitle.text = LocalLang.FIND_PWD;
        lblFindAccount.text = LocalLang.ACCOUNT;
        lblFindPlate.text = LocalLang.PLATE;
        lblFindPsw.text = LocalLang.NEW_PSW;
        lblFindPswRepeat.text = LocalLang.PSW_REPEAT;
        lblFindBtnOK.text = LocalLang.SEND;
        lblFindClose.text = LocalLang.CANCEL;
        lblFindTips.text = LocalLang.FIND_PWD_TIPS;

        // itemIcons needs at least two entries, and each one gets a single icon texture loaded by
        // its id.
        GameTool.LoadAndSetIconTexure("60a00101", itemIcons[0]);
        GameTool.LoadAndSetIconTexure("60c00101", itemIcons[1]);
	}

    /// <summary>
    /// Calls the base version, then applies the language font to each label and input listed here.
    /// A label or input added to this panel must also be added to these arrays, or it keeps its old
    /// font.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] {
            this.labelBtnEnter,
            this.labelBtnExist,
            this.labelBtnFind,
            this.labelBtnMainQuit,
            this.labelBtnNew,
            this.labelBtnBack,
            this.lblFindPsw,
            this.lblFindPswRepeat,
            this.lblFindBtnOK,
            this.lblFindClose,
            this.lblFindAccount,
            this.lblFindPlate,
            this.lblFindTips,
            this.lblFindTitle,
            this.lblItem,
            this.lblNewBtnBack,
            this.lblNewBtnConfirm,
            this.lblNewGender,
            this.lblNewNickName,
            this.lblNewTitle,
            this.lblPlate,
            this.lblPlateVal,
            this.lblRegisterBtnOK,
            this.lblTitle,
            this.lbAccountTitle,
            this.lbAccAcount,
            this.lbAccPsw});
        GameTool.SetInputFont(new UIInput[] {
            this.inputAccount,
            this.inputFindPsw,
            this.inputFindPswRepeat,
            this.inputFindAccount,
            this.inputFindPlate,
            this.inputNewNickName,
            this.inputPWD});
    }

    // Use this for initialization
    void Start()
    {
		// The screen opens on the main panel with the other four hidden, whatever state the prefab
		// was saved in.
		UnityTools.SetActive(true, tfMain);
		UnityTools.SetActive(false, tfAccount);
		UnityTools.SetActive(false, tfRegisterEnd);
	    UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }

    /// <summary>
    /// True while this UI's game object is active.
    /// </summary>
    public bool isAct
    {
        get
        {
            return UnityTools.IsActive(gameObject);
        }
    }

    /// <summary>
    /// Shows only the new-account form. The gender label and both toggles show only when
    /// BaseData.isIgnoreOnline is false.
    /// </summary>
    public void OnClickBtnNew()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(true, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);

        //调试模式下不创建性别
        GameTool.SetActive(!BaseData.isIgnoreOnline, lblNewGender.transform
            , toggleNewMale.transform
            , toggleNewFemale.transform);
    }

    public void OnClickBtnExist()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(true, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }

    /// <summary>
    /// OnClickBtnLogin
    /// </summary>
    public void OnClickBtnLogin()
    {
        // Checks run from cheapest to server-facing, and each failure shows its own tip before
        // returning.
        //发协议
        if (!GameTool.ValidLogin(false, inputAccount, inputPWD))
        {
            return;
        }

        // Twenty-second throttle on real time, which does not follow timeScale. preLoginTime
        // starts at -9999, so the first tap always passes. Example: a tap at 100.0 s stamps 100.0;
        // a second tap at 110.0 s gives 10 < 20 and only shows the in-progress note.
        if (Time.realtimeSinceStartup - preLoginTime < 20)
        {
            NoticeUI.INote(LocalLang.LOGIN_ING);
            return;
        }
        // The stamp is taken only after validation passes, so rejected input does not lock the
        // button.
        preLoginTime = Time.realtimeSinceStartup;

        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.userName = inputAccount.value;
        dto.pwd = inputPWD.value;
        // The login result goes to LoadUI.FreshUI with LoadProgress.LOGIN as its parameter, not to
        // a handler on this panel.
        dto.uiCallback = UIParent.GetUI<LoadUI>().FreshUI;
        dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
        GetLogic<LoginLogic>().Login(dto);
    }

	/// <summary>
	/// Same effect as OnClickNewBack: it returns to the main panel.
	/// </summary>
	public void OnClickBtnBack()
	{
        OnClickNewBack();
	}

	/// <summary>
	/// Set as the register DTO's uiCallback. It shows only the result panel, writes the plate value
	/// parsed from the reply into lblPlateVal and pauses the game until OnClickRegisterOK.
	/// </summary>
	public void OnRegisterSuccessCallback(BaseDto dto)
	{
		UnityTools.SetActive(false, tfMain);
		UnityTools.SetActive(false, tfAccount);
		UnityTools.SetActive(true, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);

		lblPlateVal.text = dto.ParseDto<LoginDto>().plate.ToString();
        GameTool.Pause();
	}

	//Set As CallBack functions
	public void OnClickRegisterOK(){
        // GC runs first and removes this LoginUI from UIParent. Then the pause from
        // OnRegisterSuccessCallback is lifted, and LoadUI receives a LoginDto tagged
        // LoadProgress.LOGIN.
        GC();
        GameTool.Resume();

		LoginDto dto = dtoMgr.GetDto<LoginDto>();
		dto.uiCallbackParam = new object[]{LoadProgress.LOGIN};
		
		LoadUI loadUI = UIParent.GetUI<LoadUI>();
		loadUI.FreshUI(dto);
	}

    /// <summary>
    /// Sends the typed account and password to LoginLogic.Bind with no input checks, throttle or
    /// callback of its own.
    /// </summary>
    public void OnClickBind()
    {
        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.userName = inputAccount.value;
        dto.pwd = inputPWD.value;
        GetLogic<LoginLogic>().Bind(dto);
    }

    public void OnClickFind()
    {
        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(true, tfFindPWD);
    }

	/// <summary>
	/// Besides the base cleanup, removes the LoginUI entry from UIParent.
	/// </summary>
	public override void GC(){
		base.GC();
		UIParent.RemoveUI<LoginUI>();
	}
  
    public void OnInputPWDChanged()
    {
    }

    public void OnInputAccountChanged()
    {
    }

    /// <summary>
    /// gender becomes 1 while the male toggle is on and 2 otherwise; its starting value is 2.
    /// </summary>
    public void OnToggleNewMale()
    {
        this.gender = this.toggleNewMale.value ? 1 : 2;
    }

    /// <summary>
    /// Mirrors the male handler: 2 while the female toggle is on, 1 otherwise. Whichever toggle
    /// changed last decides the value.
    /// </summary>
    public void OnToggleNewFemale()
    {
        this.gender = this.toggleNewFemale.value ? 2 : 1;
    }

    /// <summary>
    /// Requires a nickname and at least one of the two toggles on. After that all five panels are
    /// hidden, and the register callback brings up the result panel.
    /// </summary>
    public void OnClickNewConfirm()
    {
        if (CommonUtils.IsEmpty(this.inputNewNickName.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_NAME);
            return;
        }

        if (!this.toggleNewMale.value && !this.toggleNewFemale.value)
        {
            TipMgr.i.Alert(LocalLang.SEL_GENDER);
            return;
        }

        UnityTools.SetActive(false, tfMain);
        UnityTools.SetActive(false, tfAccount);
        UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);

        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.nickName = inputNewNickName.value;
        dto.sex = gender;
        dto.uiCallback = OnRegisterSuccessCallback;
        GetLogic<LoginLogic>().Register(dto);
    }

    public void OnClickNewBack()
    {
		UnityTools.SetActive(true, tfMain);
		UnityTools.SetActive(false, tfAccount);
		UnityTools.SetActive(false, tfRegisterEnd);
        UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
    }

	/// <summary>
	/// Checks run in this order: account or plate filled, then one of them at least five
	/// characters, then both passwords filled and equal, then the account format when an account
	/// was given, then the password rules, then the throttle.
	/// </summary>
	public void OnClickBtnFindOK()
	{
		if (CommonUtils.IsEmpty(inputFindAccount.value)&& CommonUtils.IsEmpty(inputFindPlate.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
			return;	
		}

        // Example: account "abcd" with an empty plate passes the first check but fails here,
        // because both lengths are below 5.
        if (inputFindAccount.value.Length < 5 && inputFindPlate.value.Length < 5)
        {
            TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
            return;
        }
		
		if (CommonUtils.IsEmpty(inputFindPsw.value))
		{
			TipMgr.i.Alert(LocalLang.INPUT_PSW);
			return;
		}
		
		if (CommonUtils.IsEmpty(inputFindPswRepeat.value))
		{
			TipMgr.i.Alert(LocalLang.CONFIRM_PSW_CANT_BE_NULL);
			return;
		}

		if (inputFindPsw.value != inputFindPswRepeat.value)
		{
			TipMgr.i.Alert(LocalLang.PSW_DIAGREE);
			return;
		}

		
		// A plate alone is enough, so the account format is checked only when an account was
		// entered.
		if (!CommonUtils.IsEmpty(inputFindAccount.value)&& !GameTool.ValidAccount(false, inputFindAccount))
		{
			return;
		}			

		if (!GameTool.ValidPsw(inputFindPsw, inputFindPswRepeat))
		{
			return;
		}
		
        // Works like the login throttle but with five seconds. preFindTime starts at -1000, so the
        // first send is never blocked.
        if (Time.realtimeSinceStartup - preFindTime < 5)
        {
            NoticeUI.INote(LocalLang.SENDING);
            return;
        }
        preFindTime = Time.realtimeSinceStartup;

		FindPwdDto dto = GameTool.GetDto<FindPwdDto>();
		dto.userName = inputFindAccount.value;
		dto.plate= inputFindPlate.value;
		dto.pwd = inputFindPsw.value;
		dto.uiCallback = FindPswFreshUI;
		GetLogic<LoginLogic>().FindPwdFind(dto);
	}
	
	/// <summary>
	/// On success, a confirm dialog returns to the main panel through CallChangeToMain. On failure,
	/// the reply's ret_type string picks the message, and any code not listed gets the same dialog
	/// as "10006".
	/// </summary>
	public void FindPswFreshUI(BaseDto dto)
	{
		if (dto.IsSuccess)
		{
			TipMgr.i.Confirm(LocalLang.FIND_SUCCESS_HINT, CallChangeToMain, null);
		}
		else
		{
            string retType = dto.resposeJSON.GetRecd<string>("ret_type");
            switch (retType)
            {
                case "10006":
                    TipMgr.i.Confirm(LocalLang.CANT_FIND_ACCOUNT, null, null);
                    break;
                case "1":  //向邮箱发送失败
                    TipMgr.i.Alert(LocalLang.SEND_MAIL_FAIL);
                    break;
                case "4":
                    TipMgr.i.Alert(LocalLang.FIND_PWD_FREQUENTLY);
                    break;
                case "5":
                    TipMgr.i.Alert(LocalLang.FIND_PWD_CNT_MORE5); //超5次
                    break;
                default:
                    TipMgr.i.Confirm(LocalLang.CANT_FIND_ACCOUNT, null, null);
                    break;
            }
		}
	}

    /// <summary>
    /// Matches the callback shape that TipMgr.Confirm takes and ignores its parameter.
    /// </summary>
    private void CallChangeToMain(object param)
    {
        OnClickNewBack();
    }

	/// <summary>
	/// Leaves the panels in the same state as OnClickNewBack.
	/// </summary>
	public void OnClickBtnFindCancel()
	{
		UnityTools.SetActive(true, tfMain);
		UnityTools.SetActive(false, tfAccount);
		UnityTools.SetActive(false, tfRegisterEnd);
		UnityTools.SetActive(false, tfNewAcount);
        UnityTools.SetActive(false, tfFindPWD);
	}
}

/*
 * Shows a player's profile panel, for the local user or for another player. Open stores the
 * player's data in a static field and adds the panel, and Start later passes that data to Init,
 * which fills the labels, picks a layout by whether the data is the local user's and builds the
 * pet list. Edits move through a fixed chain. Modify puts five widgets into edit mode, OnSave
 * validates and asks for confirmation, and CallConfirmSave sends the widgets to UserLogic. The
 * FreshUI callback then runs SaveSuccess, which copies the new values into the shared data.
 * Choosing a new head image starts a native photo pick, then a delayed upload, then a reload of
 * the local file.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Manager;
using System.Collections;
using System.IO;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;

public class SelfInfoUI : YxBaseUI
{
    public const int MODIFY_NICK_NAME_BONE = 10;
    public const int MODIFY_SEX_BONE = 50;

    /// <summary>
    /// Set in Awake and cleared in CallBackClose, so i returns null once the panel has closed.
    /// </summary>
    private static SelfInfoUI _i;

    public static SelfInfoUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// The first FreshLanguage call, made from Init, only sets this flag; later calls also refresh
    /// the visible pet items.
    /// </summary>
    private bool isInit =false;

    /// <summary>
    /// Open fills this before Start reads it, and SaveSuccess and UploadOk write their results back
    /// into it.
    /// </summary>
    private static UserData userData;
    public UILabel lbLv;
    public UILabel doorNum;
    public UILabel lbAdoptNum;
    public SexChange sexChange;
    public ChangeAbleInput sign;
    public InputAblePair nickName;
    public InputAblePair address;
    public InputAblePair birthday;
    public SingleNameValue family;
    public YxUIWrapContent uiWrapContent;
    public GameObject objNormal;
    public GameObject objEdit;
    public GameObject objModifyHead;
    public UITexture icon;
    public UILabel lbSaveInfo;
    public UILabel lbEidtInfo;
    public UISprite mainBg;
    public GameObject m_objNeedDisable;

    public UISprite otherPlayerInfoBg;
    public GameObject panelObj;
    public GameObject m_objEnable;

    public GameObject vipObj;
    public UISprite vipLvSprite;
    public GameObject goBtnAchieve;

    public UILabel lbPlate;

    public void Awake()
    {
        _i = this;
    }

    public static void Open(UserData userData)
    {
        // A null player logs a message and opens nothing, so Init never sees null data through
        // this path.
        if (userData == null)
        {
            DebugTool.Log("SelfInfoUI  Open UserData == null");
            return;
        }

        UIParent.AddUIToLayer<SelfInfoUI>(UILayerDef.MiddleLayer, false, null, null);
        // Unity runs Start after this method returns, so setting the field after adding the panel
        // still reaches Init.
        SelfInfoUI.userData = userData;
    }

    /// <summary>
    /// Reads its parameter rather than the static field of the same name; Start passes the static
    /// field in.
    /// </summary>
    public void Init(UserData userData)
    {
        FreshLanguage();
        lbEidtInfo.text = LocalLang.MODIFY_INFO;
        lbSaveInfo.text = LocalLang.SAVE_INFO;
        lbLv.text = userData.m_nLv.ToString();
        lbPlate.text = LocalLang.PLATE + "：";
        if(userData.isInvalidPlate)
        {
            doorNum.text = LocalLang.NOT_ASSIGNED;
        }
        else
        {
            doorNum.text = userData.nPlate.ToString();
        }
        // The count comes from the pets of the player shown, as the list below does.
        lbAdoptNum.text = userData.GetAllMyPetDatas(false, true).Count + "/" + userData.maxAdoptNumber;
        sexChange.Init(userData.m_nGender.ToString());
        sign.Init(userData.m_nSign);
        nickName.Init(LocalLang.NICK_NAME + "：", userData.m_NickName);
        address.Init(LocalLang.ADDRESS + "：", userData.m_nAddress);
        family.Init(LocalLang.StreetUI.TIP_FAMILY + "：", userData.m_strFamilyName);
        birthday.Init(LocalLang.BIRTHDAY + "：", userData.m_Birthday);

        // The local user's own profile shows the normal controls and main background; another
        // player's profile hides them, shows the other background and moves the panel down by 100
        // units.
        if (userData.userId == UserMgr.i.MyUserId)
        {
            GameTool.SetActive(true, objNormal);
            objModifyHead.GetComponent<BoxCollider>().enabled = true;
            mainBg.gameObject.SetActive(true);
            m_objNeedDisable.SetActive(true);
			otherPlayerInfoBg.gameObject.SetActive(false);
            m_objEnable.SetActive(false);

            panelObj.transform.localPosition = Vector3.zero;
        }
        else
        {
            GameTool.SetActive(false, objNormal);
            objModifyHead.GetComponent<BoxCollider>().enabled = true;
            mainBg.gameObject.SetActive(false);
            m_objNeedDisable.SetActive(false);
			otherPlayerInfoBg.gameObject.SetActive(true);
            // m_objEnable is shown only when the viewed player is not already in the friend list.
            if (FrdMgr.i.ContainsFrd(userData.userId))
            {
                m_objEnable.SetActive(false);
            }
            else
            {
                m_objEnable.SetActive(true);
            }

            panelObj.transform.localPosition = new Vector3(0, -100, 0);
        }

        // A level of zero or less hides the VIP mark; otherwise the sprite name is built from the
        // level, so level 3 gives "vip3".
        if (userData.VipLevel <= 0)
        {
            vipObj.SetActive(false);
        }
        else
        {
            vipObj.SetActive(true);
            vipLvSprite.spriteName = "vip" + userData.VipLevel;
        }

        // The achievement button is hidden while the current location is the park.
        GameTool.SetActive(GlobalParameters.CurLocation != Location.Park, goBtnAchieve);

        GameTool.SetActive(objEdit, false);

        // One PetIconData is added per pet, plus a final entry flagged bIsLast, so three pets give
        // four list items.
        List<YxWrapItemData> lst = new List<YxWrapItemData>();
        foreach (var item in userData.GetAllMyPetDatas(false, true))
        {
            PetIconData iconData = new PetIconData();
            iconData.data = item;
            lst.Add(iconData);
        }
        PetIconData last = new PetIconData();
        last.bIsLast = true;
        lst.Add(last);
        uiWrapContent.ItemList = lst;

        // The default head is drawn first, and GetHeadImg replaces it if a downloaded texture
        // arrives.
        GameTool.InitDefaultUserHeadImg(userData, icon);
        GameTool.GetHeadImg(userData, GetHeadImg);
    }

    public void GetHeadImg(DownLoadData data)
    {
        // Results that are not a Texture are ignored, which keeps the default head on screen.
        if (data.obj != null && data.obj is Texture)
        {
            icon.mainTexture = (Texture)data.obj;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbLv, doorNum, lbAdoptNum, lbEidtInfo, lbSaveInfo, lbPlate);

        // Only items whose game object is active get their language refreshed.
        if (isInit)
        {
            YxWrapItemAttr[] atrs = uiWrapContent.mChildren.ToArray();
            foreach (YxWrapItemAttr atr in atrs)
            {
                if (GameTool.IsActive(atr.gameObject))
                {
                    atr.FreshLanguage();
                }
            }
        }
        else
        {
            isInit = true;
        }
    }

    public void Close()
    {
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");

        // With pending edits, OK goes through CallBackSave, which validates and confirms again,
        // and cancel closes the panel and drops the edits.
        if (HasModify())
        {
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null, TipLevel.TIP);
            return;
        }

        CallBackClose(null);
    }

    public void CallBackClose(object param)
    {
        _i = null;
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<SelfInfoUI>();
    }

    /// <summary>
    /// Reverts each editable widget and returns to the normal layout; the family entry has no edit
    /// mode and is not touched.
    /// </summary>
    private void CancelModify()
    {
        sexChange.CancelModify();
        sign.CancelModify();
        nickName.CancelModify();
        address.CancelModify();
        birthday.CancelModify();
        GameTool.SetActive(objNormal, true);
        GameTool.SetActive(objEdit, false);
    }

    public void Modify()
    {
        sexChange.ShowModify();
        sign.ShowModify();
        nickName.ShowModify();
        birthday.ShowModify();
        address.ShowModify();
        GameTool.SetActive(objNormal, false);
        GameTool.SetActive(objEdit, true);
    }

    public void CallBackSave(object param)
    {
        OnSave();
    }

    public void OnSave()
    {
        // Validation runs in order. A changed sign may not be empty. Nickname, address and
        // birthday may each hold at most 12 characters, and empty values are skipped. A changed
        // nickname may not be empty. For example, a 13-character address stops the save with the
        // length alert.
        if (sign.HasModify() && CommonUtils.IsEmpty(sign.GetNewValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.SIGN));
            return;
        }
        if (!IsValidString(12, nickName.GetNewValue(), address.GetNewValue(), birthday.GetNewValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.INPUT_CANT_MORE_THAN, "12"));
            return;
        }
        if (nickName.HasModify() && CommonUtils.IsEmpty(nickName.GetNewValue()))
        {
            TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.NICK_NAME));
            return;
        }
        // With no change, leaving edit mode is all that remains to do.
        bool hasModify = HasModify();
        if (hasModify)
        {
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_SET, LocalLang.CONFIRM, CallConfirmSave, 0, LocalLang.CANCEL, CallCancelSave, null, TipLevel.TIP);
        }
        else
        {
            CancelModify();
        }
    }

    /// <summary>
    /// Returns false for a null array or any entry longer than length, and skips empty entries;
    /// with length 12, "abc" and "" both pass.
    /// </summary>
    bool IsValidString(int length, params string[] lablels)
    {
        if (lablels == null)
        {
            return false;
        }

        for (int i = 0; i < lablels.Length; i++)
        {
            if (CommonUtils.IsEmpty(lablels[i]))
            {
                continue;
            }
            if (lablels[i].Length > length)
            {
                return false;
            }
        }

        return true;
    }

    void CallCancelSave(object obj)
    {
        CancelModify();
    }

    /// <summary>
    /// The widgets themselves go into the DTO, not their strings, so UserLogic reads the new values
    /// from them; FreshUI receives the server reply.
    /// </summary>
    void CallConfirmSave(object obj)
    {
        DebugTool.LogError("=====================================CallConfirmSave:" + nickName.HasModify() + ", userData.changeName:" + userData.changeName);
        //封装为数据传输对象      
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.sign = sign;
        dto.sexChange = sexChange;
        dto.nickName = nickName;
        dto.birthday = birthday;
        dto.address = address;

        dto.uiCallback = FreshUI;

        GetLogic<UserLogic>().SaveInfo(dto);
    }

    public bool HasModify()
    {
        if (sexChange.HasModify() || sign.HasModify() || nickName.HasModify() || address.HasModify() || birthday.HasModify())
        {
            return true;
        }
        return false;
    }

    public override void FreshUI(BaseDto dto)
    {
        // Failed replies leave the panel in edit mode. Only command "7" triggers SaveSuccess, and
        // other commands are ignored.
        UserDto userDto = dto.ParseDto<UserDto>();
        if (!userDto.IsSuccess)
        {
            return;
        }

        switch (userDto.cmd)
        {
            case "7":
                SaveSuccess();
                break;
        }
    }

    void SaveSuccess()
    {
        // Each widget commits its edit first, then its new value is copied into userData; gender
        // comes back as a string and is parsed to an int.
        sexChange.SaveSucc();
        userData.m_nGender = CommonUtils.ParseInt(sexChange.GetNewSex());

        sign.SaveSucc();
        userData.m_nSign = sign.GetNewValue();

        address.SaveSucc();
        userData.m_nAddress = address.GetNewValue();

        nickName.SaveSucc();
        userData.m_NickName = nickName.GetNewValue();

        birthday.SaveSucc();
        userData.m_Birthday = birthday.GetNewValue();

        GameTool.SetActive(objNormal, true);
        GameTool.SetActive(objEdit, false);

        // The main screen's user summary is refreshed only when that UI and its user panel exist.
        if (MainUI.i != null && MainUI.i.userUI != null)
        {
            MainUI.i.userUI.FreshUserUI(userData);
        }

    }

    void Start()
    {
        Init(userData);
    }

    public void OnclickStorage()
    {
        // Storage cannot be opened from the park. With pending edits, the save prompt appears
        // instead of the storage screen.
        if (GlobalParameters.CurLocation == Location.Park)
        {
            TipMgr.i.Alert(LocalLang.CANT_OPT);
            return;
        }

        if (HasModify())
        {
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null, TipLevel.TIP);
        }
        else
        {
            StorageUI.OpenUI(true);
            CallBackClose(null);
        }
    }

    public void OnClickAchieve()
    {
        // Works like OnclickStorage, but opens the achievement screen and has no park check.
        if (HasModify())
        {
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null, TipLevel.TIP);
        }
        else
        {
            AchievementUI.OpenUI(true);
            CallBackClose(null);
        }
    }

    public void OnClickVip()
    {
        // Works like OnClickAchieve, but opens the VIP screen.
        if (HasModify())
        {
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.SAVE_INFO_CONFIRM, LocalLang.OKBTN, CallBackSave, null, LocalLang.CANCEL, CallBackClose, null, TipLevel.TIP);
        }
        else
        {
            VipUI.OpenUI(E_VIP_TYPE.E_SUPER_VIP, true, true);
            CallBackClose(null);
        }
    }

    public void OnClickModifyHead()
    {
        // On the user's own profile a click picks a new photo; on another player's profile it
        // shows that player's large head image.
        if (userData.userId == UserMgr.i.MyUserId)
        {
            // The picked image is cropped to 400 by 400 and written to the next-version head path
            // under the writable folder.
            NativeDto ndto = GameTool.GetDto<NativeDto>();
            ndto.uiCallback = SelectPhotoCallBack;
            ndto.uiCallbackParam = userData;
            ndto.filePath = YxPlat.rwPath + UserMgr.i.MyUserData.DftNextVerHeadImgPath;
            ndto.width = 400;
            ndto.height = 400;

            ndto.optionText = LocalLang.OPTIONS_ALBUM_CAMERA;
            ndto.txtOK = LocalLang.OKBTN;
            ndto.txtCancel = LocalLang.CANCEL;
            ndto.txtReset = LocalLang.RESET;
            if (YxPlat.IsWebPlayer)
            {
                // On web players the crop request is a JSON object, Base64-encoded into the upload
                // page's query string and opened as a URL. Other platforms call the native
                // getPhoto method.
                JSONObject jsonObj = ndto.GetSendJSONObject();
                jsonObj.Add("width", ndto.width);
                jsonObj.Add("height", ndto.height);
                jsonObj.Add("file_path", UserMgr.i.MyUserData.DftNextVerHeadImgPath);
                // The "param" entry is added before the second encoding, so the URL built below
                // carries the JSON including this entry.
                jsonObj.Add("param", YxCfgMgr.i.yxCfgData.downServer + "crop/uploadimg.php?param=" + CommonUtils.Base64Encode(jsonObj.ToFileString()));
                ndto.url = YxCfgMgr.i.yxCfgData.downServer + "crop/uploadimg.php?param=" + CommonUtils.Base64Encode(jsonObj.ToFileString());
                YxPlat.CallNativeJSON("openURL", ndto);
            }
            else
            {
                YxPlat.CallNativeJSON("getPhoto", ndto);
            }
        }
        else
        {
            // The download uses the player's head image version, and the result opens in a picture
            // viewer.
            UnityTools.GetWWW<Texture>(userData.DftHeadImgBigPath, userData.m_nHeadImgVer, DownLoadBigImgCallback);
        }
    }

    void DownLoadBigImgCallback(DownLoadData data)
    {
        Texture texture = data.obj as Texture;
        // If the download is not a Texture, the viewer receives null as its first argument.
        UIParent.AddUIToLayer<PictureViewUI>(UILayerDef.TopLayer, new object[] { texture, null });
    }

    #region 上传头像

    void SelectPhotoCallBack(BaseDto dto)
    {
        // Reads the server-side image reference from the native reply, shows the picked file right
        // away, then starts the upload.
        imgPath = dto.resposeJSON.GetRecd<string>("param");
        UnityTools.GetRes<Texture>(UserMgr.i.MyUserData.DftNextVerHeadImgPath, "head_img", OnTextureGeted, true);

        StartCoroutine(WaitToUpLoad(imgPath));
    }

    private string imgPath = string.Empty;

    IEnumerator WaitToUpLoad(string imgPath)
    {
        // The upload starts half a second after the photo callback and is dispatched to the main
        // thread; the lambda captures the coroutine's imgPath parameter.
        yield return new WaitForSeconds(0.5f);

        GameBridge.yxClient.DispatchToMainThread(delegate(object param)
        {
            GetLogic<UserLogic>().UploadHead(UserMgr.i.MyUserData.DftNextVerHeadImgPath, imgPath, UploadOk);
        }, null);
    }

    private void UploadOk(BaseDto dto)
    {
        DebugTool.LogError("-------------------------------UploadOk");
        // After a successful upload the head version goes up by one. The old version file is
        // replaced by a copy of the default head file, and that copy is reloaded for display.
        userData.m_nHeadImgVer++;
        userData.m_strHeadImg = userData.DftHeadImgPath;
        if (File.Exists(YxPlat.rwPath + UserMgr.i.MyUserData.HeadImgVerPath))
            File.Delete(YxPlat.rwPath + UserMgr.i.MyUserData.HeadImgVerPath);

        if (File.Exists(YxPlat.rwPath + UserMgr.i.MyUserData.DftHeadImgPath))
            File.Copy(YxPlat.rwPath + UserMgr.i.MyUserData.DftHeadImgPath, YxPlat.rwPath + UserMgr.i.MyUserData.HeadImgVerPath, true);
        UnityTools.GetRes<Texture>(UserMgr.i.MyUserData.HeadImgVerPath, "head_img", OnTextureGeted, true);
    }

    private void OnTextureGeted(string path, string name, object obj, object param)
    {
        DebugTool.LogError("-------------------------------OnTextureGeted");
        // Updates both this panel's icon and the main screen's head image with the loaded texture.
        icon.mainTexture = obj as Texture;
        UIParent.GetUI<MainUI>().userUI.FreshHeadImg(obj as Texture);
    }
    #endregion

    public void OnClickAdd()
    {
        // Asks for confirmation first; only OK sends the friend request for the viewed player.
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_ADD_FRD, DoAddFrd, null);
    }

    public void DoAddFrd(object param)
    {
        FrdMgr.i.SendAdd(userData.userId);
    }
}

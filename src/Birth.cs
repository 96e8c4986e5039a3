/*
 * Shows a birth indicator above a conceived pet's head in the lobby. It starts as a progress bar
 * counting down the pet's remaining baby time and then becomes a button that asks the server to
 * deliver the baby. Open sets the target pet on the loaded prefab before Start runs, so init can
 * attach the indicator to that pet's head. A coroutine lowers babyTime once a minute while the pet
 * is fed, watered and healthy. The reply to the birth request, handled in FreshUI, either brings
 * back the button or closes the indicator and opens the baby selection.
 */
using System.Collections;
using Com.Zalsafen.Common.Dto;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Game.Tool;


public class Birth : YxBaseUI {
    /// <summary>
    /// Heights above the pet's head used by uiFollow; the button state sits higher than the
    /// progress bar.
    /// </summary>
    private const float OFFY_TOBIRTH = 110;
    private const float OFFY_NORMAL = 70;

    public UIProgressBar progressBar;

    private NNPetAI tarNai;
    public Transform parent;
    public Transform tfToBirth;

    public GameObject goFollow;
    private UIFollowTarget uiFollow;

    public Birth() {

    }
	
    public static void Open(NNPetAI tarNai) 
    {    
        if (tarNai == null) 
            return;

        PetData pd = tarNai.mPetData;
        DebugTool.LogError("=========================================生育:" + pd.m_IsSick + ", sickSleepMinute:" + pd.sickSleepMinute + pd.ToString() + ", sickTime:" + pd.sickSleepTime);

        if (pd.m_IsSick) {
            // A sick pet with sickSleepMinute in 0..59 is offered the sickness UI first. The birth
            // indicator is skipped only when SickUI.Open returns true; otherwise the checks below
            // continue.
            if(pd.sickSleepMinute >= 0 && pd.sickSleepMinute < 60)
                if (SickUI.Open(tarNai))
    		        return;
        }
    
        if (!pd.IsConceive) 
            return;

        if (GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.Lobby2)
            return;

        GameObject goBirth = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("Birth"));
        goBirth.transform.localPosition = Vector3.zero;
        goBirth.transform.parent = GlobalParameters.Instance.itemToFollow;
        goBirth.name = GetName(pd);
        // tarNai has to be set here because Start and init read it to attach the indicator to this
        // pet.
        goBirth.GetComponent<Birth>().tarNai = tarNai;
        tarNai.AddFollowItem(goBirth);
    }

    void Start () {
        FreshLanguage();
        init();
    }

    private void init()
    {
        uiFollow = UIFollowTarget.AddToPetHead(tarNai, goFollow, 0, OFFY_NORMAL);
        #region "缩放"
        //将名称的缩放改为Pet模型的缩放
        if (tarNai.transform.localScale.x < 0.6f)
        {
            parent.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        else
        {
            parent.localScale = tarNai.transform.localScale;
        }

        #endregion  
        InitTxt();
        if (tarNai.mPetData.babyTime == 0)
        {
            ShowToBirth();
        }
        else
        {
            GameTool.SetActive(tfToBirth.gameObject, false);
            GameTool.SetActive(progressBar.gameObject, true);
            uiFollow.offY = OFFY_NORMAL;
            StartCoroutine(Call1Min());
        }
    }

    private void InitTxt()
    {
        FreshProgressBar();        
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();  
    }

    private void FreshProgressBar()
    {
        // babyTime counts the minutes left out of 4320. With 1080 left, the bar reads
        // (4320-1080)/4320 = 0.75.
        progressBar.value = (4320 - tarNai.mPetData.babyTime) * 1f / 4320f;
    }

    public void OnClickBaby()
    {
        if (tarNai.mPetData.babyTime == 0)
        {
            // Only the pet's owner, or a user who owns the partner pet, may start the birth;
            // anyone else gets an alert.
            if (tarNai.mPetData.userId == UserMgr.i.MyUserId || (tarNai.mPetData.partner != null && UserMgr.i.MyUserData.ContainsMyPet(tarNai.mPetData.partner.m_PetId)))
            {
                TipMgr.i.Confirm(LocalLang.READY_TO_BIRTH, ToBirth, tarNai.mPetData);
            }
            else
            {
                TipMgr.i.Alert(LocalLang.LACK_TO_BIRTH_POWER);
            }
        }
    }

    void ToBirth(object param)
    {
        InterDto idto = GameTool.GetDto<InterDto>();
        idto.petId = tarNai.mPetData.m_PetId;
        idto.uiCallback = this.FreshUI;
        // Setting a nonzero value keeps OnClickBaby from acting while the request is out. On
        // failure, the value goes back to zero and init shows the birth button again.
        tarNai.mPetData.babyTime = 100000;
        GetLogic<InterLogic>().BirthBaby(idto);
    }

    IEnumerator Call1Min()
    {
        yield return new WaitForSeconds(60);
        // A minute counts only while both the eat and drink values are positive and the pet is not
        // sick. Otherwise the minute is skipped, but the coroutine still schedules the next check.
        if (tarNai.mPetData.m_eat.mValue > 0 && tarNai.mPetData.m_drink.mValue > 0
            && !tarNai.mPetData.m_IsSick)
        {
            tarNai.mPetData.babyTime--;
            InitTxt();
        }

        // Each pass starts a new coroutine for the next minute until babyTime is zero or below,
        // and then switches to the button.
        if (tarNai.mPetData.babyTime > 0)
        {
            StartCoroutine(Call1Min());
        }
        else
        {
            ShowToBirth();
        }        
    }

    private void ShowToBirth()
    {
        uiFollow.offY = OFFY_TOBIRTH;
        GameTool.SetActive(tfToBirth.gameObject, true);
        GameTool.SetActive(progressBar.gameObject, false);
    }

    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsFail)
        {
            // A missing partner gets its own message, and every other failure gets the generic
            // one.
            if (dto.retType == HttpRetType.NoLover)
                NoticeUI.INote(LocalLang.NO_LOVER_NO_BIRTH);
            else
                NoticeUI.INote(LocalLang.BIRTH_FAIL);
            tarNai.mPetData.babyTime = 0;
            init();
        }
        else if (dto.IsSuccess)
        {
            OnClose();

            // If the reply carries no baby_data, BabyLogic is asked to fetch the baby. Otherwise
            // the data is parsed and the selection UI opens directly.
            Hashtable data = dto.GetRecd<Hashtable>("baby_data");
            if (data == null)
            {
                GetLogic<BabyLogic>().GetBaby();   
            }
            else
            {
                SelectPetUI.OpenUI(BabyMgr.i.ParseBabyData(data));
            }
        }
    }

    private void OnClose()
    {
        // The follow item registered in Open is removed before the object is hidden and this
        // component is destroyed.
        tarNai.RemoveFollowItem(gameObject);
        GameTool.SetActive(gameObject, false);
        GameTool.Destroy(this);
    }

    public static string GetName(PetData petData)
    {
        return "birth_" + petData.PetKey;
    }
}

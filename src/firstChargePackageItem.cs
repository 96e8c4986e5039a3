/*
 * Shows one charge-reward package and lets the player claim it. SetData stores the prop, applies
 * fonts and texts, then sets the mask, blink and got-note state. That state comes from the prop's
 * credit compared with UserMgr's VIPBoneNum, and from LoginAwardsMgr's haveGotChargeGift entry for
 * the prop id. A tap first rejects claimed packages and repeat requests. It then opens a confirm
 * dialog that either opens the shop or sends ReqGetChargeGifts. The reply redraws the item and
 * posts a note for each item gained.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;

public class firstChargePackageItem : YxBaseUI
{

    public UISprite Icon;
    public UILabel lblPackName;
	public UILabel lblCredit;
	public UISprite spriteBlink;

    //for text
	public UILabel lblNameShadow;

    public GameObject maskObj;
    public GameObject gotNoteObj;
    public UILabel lblHaveGot;
	ChargeAwardsProp m_Prop;

    //是不是已经点击
    bool bIsClicked = false;

	private void Awake()
    {
        
	}

	void Start()
    {

	}

	/// <summary>
	/// A null prop leaves the item unchanged. SetData must run before any tap, because OnClickBtn
	/// reads m_Prop.
	/// </summary>
	public void SetData(ChargeAwardsProp prop)
    {
        if (null == prop)
        {
            return;
        }

        m_Prop = prop;

        //for lan
        FreshLanguage();

        InitText();

        InitUIElement();
	}

    private void InitUIElement()
    {
        // The sprite name is the credit number itself, so nCredit 30 selects the sprite named
        // "30".
        Icon.spriteName = m_Prop.nCredit.ToString();
        //hide click
        if (m_Prop.nCredit > UserMgr.i.MyUserData.VIPBoneNum || LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id])
        {
            // Masked when the credit needed is above the player's VIPBoneNum or the package was
            // already claimed; the got label and note are turned on only in the claimed case.
            maskObj.SetActive(true);
            spriteBlink.gameObject.SetActive(false);
            gotNoteObj.gameObject.SetActive(false);
            
            if (LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id] == true)
            {
                lblHaveGot.gameObject.SetActive(true);
                gotNoteObj.gameObject.SetActive(true);
            }
        }
        else
        {
            // Claimable: no mask, the blink sprite shown and the got note hidden.
            maskObj.SetActive(false);
            spriteBlink.gameObject.SetActive(true);
            gotNoteObj.gameObject.SetActive(false);
        }
    }

    private void InitText()
    {
        lblPackName.text = m_Prop.name;
        lblNameShadow.text = m_Prop.name;
        lblHaveGot.text = LocalLang.ACHIEVEMENT_HAVE_REWARD;
        // A credit of 1 shows the any-credit text. Other values print the number followed by
        // LocalLang.CREDIT, so 50 gives "50" plus that text.
        if (m_Prop.nCredit == 1)
        {
            lblCredit.text = LocalLang.ANY_CREDIT;
        }
        else
        { 
            lblCredit.text = m_Prop.nCredit.ToString() + LocalLang.CREDIT;
        }
    }

    public void OnClickBtn()
    {
        //如果已经领取过则不再处理,服务端再检查
        if (LoginAwardsMgr.i.data.haveGotChargeGift[m_Prop.id] == true)
        {
            DebugTool.Log("已经领取过礼包!");
            return;
        }

        //只处理一次
        if (bIsClicked)
        {
            return;
        }
       
        //如果不能领取进入荣誉
        if (m_Prop.nCredit > UserMgr.i.MyUserData.VIPBoneNum)
        {
            // The dialog's button opens ShopUI, and bIsClicked stays false on this path.
            TipMgr.i.Confirm(string.Format(LocalLang.CANT_GET_LOGIN_PACK, UserMgr.i.MyUserData.VIPBoneNum, m_Prop.name), LocalLang.VIP.VIP_PAY, delegate(object param)
            {
                ShopUI.OpenUI(0, 4, 0);
            }, null);
        }
        else
        {
            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_IF_GET_LOGIN_PACK, UserMgr.i.MyUserData.VIPBoneNum, m_Prop.name), LocalLang.VIP.VIP_GET_ENERGY, delegate(object param)
            {

                // The request is sent only if the player confirms. bIsClicked is set after
                // sending, so cancelling the dialog leaves the button usable.
                LoginAwardsDto dto = GameTool.GetDto<LoginAwardsDto>();
                dto.uiCallback = OnGetChargeGiftsBack;
                dto.monthRewarIdx = m_Prop.id;
                GetLogic<LoginAwardsLogic>().ReqGetChargeGifts(dto);

                //点击继续，则不再处理
                bIsClicked = true;
            }, null);
        }
        
    }

    //get success
    private void OnGetChargeGiftsBack(BaseDto dto)
    {
        // On success the item is redrawn from LoginAwardsMgr's data, and one note is shown per
        // award entry; empty ids and ids with no StdItem are skipped.
        if (dto.IsSuccess)
        {
            InitUIElement();

            foreach (string id in m_Prop.awardsIdNum.Keys)
            {
                if (CommonUtils.IsEmpty(id))
                {
                    continue;
                }

                StdItem item = ItemMgr.i.GetStdItem(id);

                if (item == null)
                {
                    continue;
                }

                NoticeUI.INote(LocalLang.CONRATULATE_GOT + item.name + " x" + m_Prop.awardsIdNum[id]);            
            }
        }
        else
        {
            // Not granted: the claim can be tried again.
            bIsClicked = false;
        }
    }

    /// <summary>
    /// Sets the language font on the three labels and on this object's button children. Unlike the
    /// other panels here, it does not call base.FreshLanguage.
    /// </summary>
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(new UILabel[] { this.lblPackName, this.lblCredit, this.lblHaveGot });
        GameTool.SetBtnChildrenFont(gameObject);
    }


}

/*
 * One slot of the family shop. SetItemId must run before any click: it stores the item id, shows
 * the price from the shop data, requests the icon asynchronously and shows the sold-out sprite if
 * the user already bought the item. A click checks the item's required level against the family
 * level, ignores items already bought, then asks for confirmation. OnClickOK sends the buy request
 * through the family logic and marks the item bought locally.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

// 家族商店的item
public class FamilyShopItem : YxBaseUI
{
    private string itemId;

    public UILabel lblMoney;
    public UITexture ttIcon;
    // 售罄标签
    public UISprite spSaleOut;


    // Use this for initialization
    void Start()
    {
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lblMoney});
    }

    // 点击道具
    public void OnClickItem()
    {
        StdItem item = ItemMgr.i.GetStdItem(itemId);
        // Blocks the purchase when the item's level is above the family's current level; for
        // example, a level 5 item in a level 3 family shows both numbers in the alert.
        if (item.level > FamilyMgr.i.GetMyFamilyInfoData().familyLv)
        {
            TipMgr.i.Alert(String.Format(LocalLang.FAMILY_LEVEL_NOT_REACH, item.level, FamilyMgr.i.GetMyFamilyInfoData().familyLv));
            return;
        }
        if (UserMgr.i.MyUserData.IsFamilyBuyed(itemId))
        {
            // 已经购买
            return;
        }
        ShopItem shopItem = ShopMgr.i.GetData(itemId);
        TipMgr.i.ConfirmWithCancel(CommonUtils.Format(LocalLang.BUY_MONEY_CONFIRM, shopItem.price, LocalLang.BONE, item.name), new CallFunc(OnClickOK), null, null, null);
    }

    public void OnClickOK(object param)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.itemId = itemId;
        GameBridge.logicMgr.GetLogic<FamilyLogic>().BuyItem(dto);
        // The item is marked bought as soon as the request is sent, without waiting for a reply,
        // so the sold-out sprite shows at once.
        UserMgr.i.MyUserData.SetFamilyBuyed(itemId);
        GameTool.SetActive(UserMgr.i.MyUserData.IsFamilyBuyed(itemId), spSaleOut.gameObject);
    }

    public void SetItemId(string itemId)
    {
        this.itemId = itemId;
        ShopItem shopItem = ShopMgr.i.GetData(itemId);
        lblMoney.text = shopItem.price.ToString();
        UnityTools.GetRes<Texture>(GameTool.GetIcon(itemId), new DownLoadCallBack(LoadTTCallback), null, true);
        GameTool.SetActive(UserMgr.i.MyUserData.IsFamilyBuyed(this.itemId), spSaleOut.gameObject);
    }

    void LoadTTCallback(DownLoadData data)
    {
        // A failed or empty load leaves whatever texture is already shown.
        if (data.obj == null)
        {
            return;
        }
        ttIcon.mainTexture = data.obj as Texture;
    }
}

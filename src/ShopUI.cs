using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The shop screen (MainUI opens it on the middle layer): the items of cfg_shop listed on the tab
/// (btnTypes, by the item's shop type) and sub tab chosen, a page at a time, each slot with the
/// item's icon, name, price after the VIP discount, its sale (sold out, how many are left) and the
/// price before the discount. Buying with gold or bones sends the request; buying for cash goes to
/// the platform's pay.
/// </summary>
public class ShopUI : YxBaseUI
{
    /// <summary>
    /// The tab of the bones (bought for cash) and the sub tab of the energy items.
    /// </summary>
    public const int TYPE_BONE = 4;
    public const int SUB_POWER = 4;

    public GameObject[] btnTypes;
    public GameObject btnPrePage;
    public GameObject btnNextPage;
    public UILabel lblPage;
    public UILabel lblGold;
    public UILabel lblBone;

    /// <summary>
    /// The slots of a page, one item each: the arrays have the page's length.
    /// </summary>
    public UITexture[] texIcons;
    public UILabel[] lblNames;
    public UILabel[] lblPrices;
    public UILabel[] lblSales;
    public UILabel[] lblOffs;
    public GameObject[] btnBuys;

    private static ShopUI ins;

    public static ShopUI i
    {
        get { return ins; }
    }

    /// <summary>
    /// Where OpenUI asks the shop to open; the next opening starts from the first tab again.
    /// </summary>
    private static int openPage;
    private static int openType;
    private static int openSub;

    private int nowType;
    private int nowSub;
    private int nowPage;
    private List<ShopItem> showItems = new List<ShopItem>();

    /// <summary>
    /// Opens the shop on a page, tab (type) and sub tab (0: all of the tab), given as numbers:
    /// OpenUI(0, TYPE_BONE, 0) or OpenUI(new object[] { 0, 0, SUB_POWER }).
    /// </summary>
    public static void OpenUI(params object[] param)
    {
        openPage = param.Length > 0 ? Convert.ToInt32(param[0]) : 0;
        openType = param.Length > 1 ? Convert.ToInt32(param[1]) : 0;
        openSub = param.Length > 2 ? Convert.ToInt32(param[2]) : 0;
        if (ins != null)
        {
            ins.ShowOpen();
            return;
        }
        UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        MoneyData.GoldChanged += OnMoneyChanged;
        MoneyData.BoneChanged += OnMoneyChanged;
        MoneyData.BindBoneChanged += OnMoneyChanged;
        ShowOpen();
        FreshMoney();
        // The sold counts of the items limited in count (BagIdxAction shows them when they come).
        GetLogic<BagIdxLogic>().ReqGet();
    }

    void OnDestroy()
    {
        MoneyData.GoldChanged -= OnMoneyChanged;
        MoneyData.BoneChanged -= OnMoneyChanged;
        MoneyData.BindBoneChanged -= OnMoneyChanged;
        if (ins == this)
        {
            ins = null;
        }
    }

    private void ShowOpen()
    {
        nowType = openType;
        nowSub = openSub;
        nowPage = openPage;
        openPage = openType = openSub = 0;
        FreshShop();
    }

    private void OnMoneyChanged(int val)
    {
        FreshMoney();
    }

    private void FreshMoney()
    {
        UserData user = UserMgr.i.MyUserData;
        if (user == null)
        {
            return;
        }
        lblGold.text = user.moneyData.Gold.ToString();
        lblBone.text = user.moneyData.TotalBone.ToString();
    }

    /// <summary>
    /// The items on sale of the tab and sub tab shown, for this platform, whose sale time has not
    /// run out.
    /// </summary>
    private List<ShopItem> GetShowItems()
    {
        List<ShopItem> list = new List<ShopItem>();
        string plat = YxPlat.GetPlat();
        foreach (ShopItem item in ShopMgr.i.ShopItems)
        {
            StdItem std = ItemMgr.i.GetStdItem(item.sId);
            if (!item.isSale || std == null || std.shopTypeSub == null || item.IsOverdue || !std.IsTargetPlat(plat))
            {
                continue;
            }
            if (std.shopTypeSub.type != nowType || (nowSub != 0 && std.shopTypeSub.sub != nowSub))
            {
                continue;
            }
            list.Add(item);
        }
        return list;
    }

    private int PageSize
    {
        get { return lblNames.Length; }
    }

    private int PageCount
    {
        get { return Math.Max(1, (showItems.Count + PageSize - 1) / PageSize); }
    }

    /// <summary>
    /// Shows the page of the tab: each slot its item, the slots past the last item hidden.
    /// </summary>
    public void FreshShop()
    {
        showItems = GetShowItems();
        nowPage = Mathf.Clamp(nowPage, 0, PageCount - 1);
        for (int n = 0; n < PageSize; n++)
        {
            ShopItem item = GetSlotItem(n);
            bool shown = item != null;
            NGUITools.SetActive(lblNames[n].gameObject, shown);
            NGUITools.SetActive(lblPrices[n].gameObject, shown);
            NGUITools.SetActive(lblSales[n].gameObject, shown);
            NGUITools.SetActive(lblOffs[n].gameObject, shown);
            NGUITools.SetActive(texIcons[n].gameObject, shown);
            NGUITools.SetActive(btnBuys[n], shown);
            if (!shown)
            {
                continue;
            }
            lblNames[n].text = item.std.name;
            lblPrices[n].text = item.priceAfterOff + " " + GetCurrencyName(item.currencyType);
            if (item.IsSaleOut)
            {
                lblSales[n].text = LocalLang.SALE_OUT;
            }
            else if (item.IsSaleCountLimited)
            {
                lblSales[n].text = item.leftCount.ToString();
            }
            else
            {
                lblSales[n].text = string.Empty;
            }
            // The price before the VIP discount shows only where the discount lowers it.
            lblOffs[n].text = item.priceAfterOff < item.price ? item.price.ToString() : string.Empty;
            UnityTools.GetRes<Texture>(GameTool.GetIcon(item.std.iconId), item.std.iconId, UnityTools.TextureCallBack, texIcons[n], true);
        }
        lblPage.text = (nowPage + 1) + "/" + PageCount;
    }

    private ShopItem GetSlotItem(int slot)
    {
        int at = nowPage * PageSize + slot;
        return at < showItems.Count ? showItems[at] : null;
    }

    private static string GetCurrencyName(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Gold:
                return LocalLang.GOLD;
            case CurrencyType.Bone:
                return LocalLang.BONE;
            default:
                return string.Empty;
        }
    }

    public void OnClickType(GameObject btn)
    {
        int type = Array.IndexOf(btnTypes, btn);
        if (type < 0)
        {
            return;
        }
        nowType = type;
        nowSub = 0;
        nowPage = 0;
        FreshShop();
    }

    public void OnClickPrePage()
    {
        if (nowPage > 0)
        {
            nowPage--;
            FreshShop();
        }
    }

    public void OnClickNextPage()
    {
        if (nowPage < PageCount - 1)
        {
            nowPage++;
            FreshShop();
        }
    }

    /// <summary>
    /// The buy button of a slot.
    /// </summary>
    public void OnClickBuy(GameObject btn)
    {
        ShopItem item = GetSlotItem(Array.IndexOf(btnBuys, btn));
        if (item != null)
        {
            Buy(item);
        }
    }

    /// <summary>
    /// Buys one of the item: a sold-out item is refused; a cash item goes to the platform's pay;
    /// with too little gold, or too few bones (then the bone tab is offered), it is refused with a
    /// tip; otherwise the request goes to the server.
    /// </summary>
    public void Buy(ShopItem item)
    {
        if (item.IsSaleOut)
        {
            TipMgr.i.Alert(LocalLang.SALE_OUT);
            return;
        }
        if (item.currencyType == CurrencyType.Cash)
        {
            AbstractPlatform platform = YxPlat.GetCurrentPlatform() as AbstractPlatform;
            if (platform != null)
            {
                platform.DoPay(item.GenPayParam());
            }
            return;
        }
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        int price = (int)item.priceAfterOff;
        if (item.currencyType == CurrencyType.Gold && money.Gold < price)
        {
            TipMgr.i.Alert(LocalLang.POOR_GOLD);
            return;
        }
        if (item.currencyType == CurrencyType.Bone && money.TotalBone < price)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.BUY_USE_BONE_LACK, money.TotalBone, price), ShopMgr.i.OpenShopBone, null);
            return;
        }
        ShopDto dto = GameTool.GetDto<ShopDto>();
        dto.itemId = item.sId;
        dto.num = 1;
        dto.uiCallback = OnBuyCallBack;
        GetLogic<ShopLogic>().BuyItem(dto);
    }

    /// <summary>
    /// A bought item (ShopAction put it in the bag, the money left came with the reply's
    /// money_data): a tip tells it.
    /// </summary>
    private void OnBuyCallBack(BaseDto baseDto)
    {
        if (!baseDto.IsSuccess)
        {
            return;
        }
        StdItem std = ItemMgr.i.GetStdItem(baseDto.GetRecd<string>("item_id"));
        TipMgr.i.Alert(string.Format(LocalLang.GET_SOME_ITEM, baseDto.GetRecd<int>("num"), std != null ? std.name : string.Empty));
        FreshShop();
    }

    public void OnClickClose()
    {
        ShopMgr.i.isAutoUse = false;
        UIParent.RemoveUI<ShopUI>();
    }
}

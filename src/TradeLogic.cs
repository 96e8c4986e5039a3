using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The market (TradeUI): the listings of each tab as the server sent them, newest first, cut into
/// pages; the page shown; how often a tab may ask for its newest listings; and the market's requests
/// (msg "trade", TradeAction).
/// </summary>
public class TradeLogic : ABaseLogic
{
    /// <summary>
    /// Listings on one page.
    /// </summary>
    public const int PAGE_SIZE = 6;

    /// <summary>
    /// Listings a player may have up at once.
    /// </summary>
    public const int MAX_MY_ITEM_NUM = 5;

    /// <summary>
    /// Seconds a tab waits before it asks the server for its newest listings again.
    /// </summary>
    public const float REFRESH_INTERVAL = 10f;

    private Dictionary<TradeType, List<TradeData>> tradeDatas = new Dictionary<TradeType, List<TradeData>>();
    private Dictionary<TradeType, int> curPages = new Dictionary<TradeType, int>();
    private Dictionary<TradeType, float> refreshTimes = new Dictionary<TradeType, float>();
    private TradeType curType = TradeType.ITEMS;
    private TradeData selectedData;
    private long addedDataId;

    private List<TradeData> GetDatas(TradeType type)
    {
        List<TradeData> list;
        if (!tradeDatas.TryGetValue(type, out list))
        {
            list = new List<TradeData>();
            tradeDatas[type] = list;
        }
        return list;
    }

    /// <summary>
    /// The tab's listings page by page, from page 1; one's own listings are all on page 1.
    /// </summary>
    private Dictionary<int, List<YxWrapItemData>> GetPages(TradeType type)
    {
        Dictionary<int, List<YxWrapItemData>> pages = new Dictionary<int, List<YxWrapItemData>>();
        List<TradeData> list = GetDatas(type);
        int size = type == TradeType.MYITEM ? int.MaxValue : PAGE_SIZE;
        for (int i = 0; i < list.Count; i++)
        {
            int page = i / size + 1;
            if (!pages.ContainsKey(page))
            {
                pages[page] = new List<YxWrapItemData>();
            }
            pages[page].Add(list[i]);
        }
        return pages;
    }

    /// <summary>
    /// Shows the tab's page on the market, the page kept within the pages there are.
    /// </summary>
    private void ShowPage(TradeType type, int page)
    {
        int maxPage = GetPages(type).Count;
        if (page > maxPage)
        {
            page = maxPage;
        }
        if (page < 1)
        {
            page = 1;
        }
        curPages[type] = page;
        if (TradeUI.i != null && type == curType)
        {
            TradeUI.i.SetTradePages(type, page, GetPages(type));
        }
    }

    public void OnTab(TradeType type)
    {
        curType = type;
        ShowPage(type, GetCurrentPage());
    }

    public TradeType GetCurrentTradeType()
    {
        return curType;
    }

    public int GetCurrentPage()
    {
        int page;
        if (!curPages.TryGetValue(curType, out page))
        {
            page = 1;
        }
        return page;
    }

    public int GetCurrentTradeMaxPage()
    {
        return GetPages(curType).Count;
    }

    public void GoToForwardPage()
    {
        if (GetCurrentPage() > 1)
        {
            ShowPage(curType, GetCurrentPage() - 1);
        }
    }

    /// <summary>
    /// The next page; past the last one loaded, the older listings are asked for.
    /// </summary>
    public void GoToNextPage()
    {
        if (GetCurrentPage() < GetCurrentTradeMaxPage())
        {
            ShowPage(curType, GetCurrentPage() + 1);
        }
        else if (curType != TradeType.MYITEM && TradeUI.i != null)
        {
            TradeUI.i.SendGetPastDataMsg(curType);
        }
    }

    public void JumpToPage(int page)
    {
        ShowPage(curType, page);
    }

    public void FreshCurrentPage()
    {
        ShowPage(curType, GetCurrentPage());
    }

    /// <summary>
    /// A tab asks for its newest listings when it never has, or REFRESH_INTERVAL seconds after it
    /// last did.
    /// </summary>
    public bool CanDoTabRefresh(TradeType type)
    {
        float time;
        return !refreshTimes.TryGetValue(type, out time) || Time.time - time >= REFRESH_INTERVAL;
    }

    /// <summary>
    /// The refresh button: the shown tab asks again for its newest listings, at most once in
    /// REFRESH_INTERVAL seconds.
    /// </summary>
    public void DoRefresh()
    {
        if (!CanDoTabRefresh(curType))
        {
            NoticeUI.INote(string.Format(LocalLang.TRADE.TRADE_REFRESH_LATER, Mathf.CeilToInt(REFRESH_INTERVAL - (Time.time - refreshTimes[curType]))));
            return;
        }
        if (curType == TradeType.MYITEM)
        {
            TradeData data = new TradeData();
            data.userData = UserMgr.i.MyUserData;
            data.type = (int)TradeType.MYITEM;
            TradeUI.i.SendGetMyDataMsg(data, true);
        }
        else
        {
            TradeUI.i.DoRefresh(curType);
        }
    }

    public long GetTradeMaxId(TradeType type)
    {
        List<TradeData> list = GetDatas(type);
        return list.Count > 0 ? list[0].id : 0;
    }

    public long GetTradeMinId(TradeType type)
    {
        List<TradeData> list = GetDatas(type);
        return list.Count > 0 ? list[list.Count - 1].id : 0;
    }

    public TradeFeeData GetFeeData(int idx)
    {
        return TradeMgr.GetFeeData(idx);
    }

    public int GetFeeDataMaxIdx()
    {
        return TradeMgr.FeeDataMaxIdx;
    }

    /// <summary>
    /// The fee in coins (the first of marketFee) is open once a day: not on the day of the last
    /// listing put up with it.
    /// </summary>
    public bool IfCanUseCoin()
    {
        return !CommonUtils.IsSameDay(UserMgr.i.MyUserData.LastTradeDateTime, BaseData.nowServerDateTime);
    }

    public int GetMyCurrentItemNum()
    {
        return GetDatas(TradeType.MYITEM).Count;
    }

    public int GetMyMaxItemNum()
    {
        return MAX_MY_ITEM_NUM;
    }

    /// <summary>
    /// The own listing last chosen in the list (to put up again or take back).
    /// </summary>
    public TradeData GetSelectesTradeData()
    {
        return selectedData;
    }

    /// <summary>
    /// The listing being put up: a new one (0), or one's own listing put up again, which the new one
    /// replaces.
    /// </summary>
    public void SetAddedDataId(long id)
    {
        addedDataId = id;
    }

    /// <summary>
    /// A row was chosen: while a listing is being made, a pet of the player's list is the goods to
    /// sell; one's own listing offers to be put up again or taken back; another's shows its goods.
    /// </summary>
    public void ShowTradeDes(TradeData data)
    {
        if (GameTool.IsActive(TradeUI.i.panelAddItem))
        {
            data.userData = UserMgr.i.MyUserData;
            TradeUI.i.SetSoldItem(data);
        }
        else if (curType == TradeType.MYITEM)
        {
            selectedData = data;
            TradeUI.i.ShowChoicePanel();
        }
        else
        {
            TradeUI.i.ShowTradeDes(data);
        }
    }

    /// <summary>
    /// Buys a listing; when the player has a trade password, it is asked for first (TradeUI's
    /// password panel, whose OK comes back here) and a wrong one is refused.
    /// </summary>
    public void BuyItem(TradeData data)
    {
        if (!CommonUtils.IsEmpty(UserMgr.i.MyUserData.tradePwd))
        {
            if (!GameTool.IsActive(TradeUI.i.inputPwdPanel.gameObject))
            {
                TradeUI.i.inputPwdInput.value = string.Empty;
                TradeUI.i.ShowInputPwdPanel(true, data, TradeUI.FROM_BUY);
                return;
            }
            if (!UserMgr.i.MyUserData.IsCorrectTradePwd(TradeUI.i.inputPwdInput.value))
            {
                TipMgr.i.Alert(LocalLang.TRADE.TRADE_PWD_ERROR);
                return;
            }
        }
        TradeUI.i.BuyItem(data);
    }

    public void SendGetNewDataMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "1";
        refreshTimes[(TradeType)dto.tradeType] = Time.time;
        SendHTTPRequest(dto);
    }

    public void SendGetPastDataMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "2";
        SendHTTPRequest(dto);
    }

    public void SendAddItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "3";
        SendHTTPRequest(dto);
    }

    public void SendBuyItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "4";
        SendHTTPRequest(dto);
    }

    public void SendRemoveItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "5";
        SendHTTPRequest(dto);
    }

    public void SendGetMyDataMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "6";
        refreshTimes[TradeType.MYITEM] = Time.time;
        SendHTTPRequest(dto);
    }

    /// <summary>
    /// Listings a reply brought ("trade_data", keyed by listing id) join the tab's, newest first;
    /// the items' and the pets' tabs take only their kind; with clearFirst they replace them (one's
    /// own listings).
    /// </summary>
    public void AddTradeDatas(TradeType type, Hashtable table, bool clearFirst)
    {
        List<TradeData> list = GetDatas(type);
        if (clearFirst)
        {
            list.Clear();
        }
        if (table == null)
        {
            return;
        }
        foreach (object val in table.Values)
        {
            TradeData data = ParseTradeData(val as Hashtable);
            if (type != TradeType.MYITEM && data.type != (int)type)
            {
                continue;
            }
            list.RemoveAll(x => x.id == data.id);
            list.Add(data);
        }
        list.Sort((a, b) => b.id.CompareTo(a.id));
    }

    /// <summary>
    /// A listing put up: it joins one's own, in place of the one it puts up again.
    /// </summary>
    public void OnAddedData(Hashtable table)
    {
        List<TradeData> list = GetDatas(TradeType.MYITEM);
        list.RemoveAll(x => x.id == addedDataId);
        if (table != null)
        {
            TradeData data = ParseTradeData(table);
            list.RemoveAll(x => x.id == data.id);
            list.Insert(0, data);
        }
        addedDataId = 0;
    }

    /// <summary>
    /// A listing bought or taken back leaves every tab.
    /// </summary>
    public void RemoveTradeData(long id)
    {
        foreach (List<TradeData> list in tradeDatas.Values)
        {
            list.RemoveAll(x => x.id == id);
        }
    }

    /// <summary>
    /// One listing of a reply: id, trade_type, price, money_type, des (base64), expire, time_limit,
    /// the seller (user_id, nick_name in base64, plate) and its goods (item_data or pets_data).
    /// </summary>
    private TradeData ParseTradeData(Hashtable table)
    {
        TradeData data = new TradeData();
        data.id = table.GetVal<long>("id");
        data.type = table.GetVal<int>("trade_type");
        data.price = table.GetVal<int>("price");
        data.priceType = table.GetVal<int>("money_type");
        data.itemDes = table.GetVal<string>("des", string.Empty).Base64Decode();
        data.expire = table.GetVal<string>("expire");
        data.timeLimit = table.GetVal<int>("time_limit");
        data.userData = new UserData();
        data.userData.userId = table.GetVal<int>("user_id");
        data.userData.m_NickName = table.GetVal<string>("nick_name", string.Empty).Base64Decode();
        data.userData.nPlate = table.GetVal<int>("plate");
        Hashtable itemTable = table.GetVal<Hashtable>("item_data");
        if (itemTable != null)
        {
            data.item = BagMgr.i.ParseBagItem(itemTable, data.userData.userId.ToString());
        }
        Hashtable petTable = table.GetVal<Hashtable>("pets_data");
        if (petTable != null)
        {
            data.petData = PetDataMgr.i.ParsePetData(petTable, false);
        }
        return data;
    }

    /// <summary>
    /// The market closed: its listings and pages are forgotten.
    /// </summary>
    public void ClearData()
    {
        tradeDatas.Clear();
        curPages.Clear();
        refreshTimes.Clear();
        curType = TradeType.ITEMS;
        selectedData = null;
        addedDataId = 0;
    }
}

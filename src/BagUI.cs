using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The bag (OpenUI on a tab): the player's items of the tab shown (gNowType, with gNowSub, 0 for
/// the whole tab) as BagItemAttr cells of the list, then the empty cells up to the tab's number of
/// cells and a last cell that offers to enlarge the bag. Choosing an item (OnClickGoodsItem) shows
/// it in the detail panel with its name, description, count and time limit; its buttons use it on
/// the pet chosen, put it on, place it where the player is, repair or delete it (BagLogic).
/// </summary>
public class BagUI : YxBaseUI
{
    public static BagUITypeDef gNowType = BagUITypeDef.FEED;
    public static int gNowSub;

    public YxUIWrapContent wrapContent;
    public GameObject btnFeed;
    public GameObject btnDress;
    public GameObject btnPaint;
    public GameObject btnRecycle;
    public GameObject btnShop;

    public GameObject panelDetail;
    public UITexture texIcon;
    public UILabel lblName;
    public UILabel lblDes;
    public UILabel lblNum;
    public UILabel lblExpire;

    /// <summary>
    /// The bag is selling items (trading): the cells show their sale sign.
    /// </summary>
    public bool isSaleState;

    private BagItem selItem;
    private BagItemAttr selAttr;

    /// <summary>
    /// The open bag, or null.
    /// </summary>
    public static BagUI i
    {
        get { return UIParent.GetUI<BagUI>(); }
    }

    public static bool IsOpen
    {
        get { return i != null; }
    }

    public static void OpenUI(BagUITypeDef type)
    {
        gNowType = type;
        gNowSub = 0;
        if (IsOpen)
        {
            i.FreshList();
            return;
        }
        UIParent.AddUIToLayer<BagUI>(UILayerDef.MiddleLayer);
    }

    /// <summary>
    /// The open bag shows the player's items again after a change where the player is.
    /// </summary>
    public static void FreshUI(Location location)
    {
        if (IsOpen)
        {
            i.FreshList();
        }
    }

    void Start()
    {
        if (this != i)
        {
            return;
        }
        BagMgr.BagGridNumberChanged += OnBagGridNumberChanged;
        FreshList();
    }

    void OnDestroy()
    {
        BagMgr.BagGridNumberChanged -= OnBagGridNumberChanged;
    }

    /// <summary>
    /// Cells were bought or a card used (BagLogic): the tab shows its new number of cells.
    /// </summary>
    private void OnBagGridNumberChanged(int count)
    {
        FreshList();
    }

    /// <summary>
    /// Whether an item shows on the tab and sub tab shown (its bag tabs, StdItem.bagTypeSub).
    /// </summary>
    private static bool IsOnTab(BagItem item)
    {
        StdItem std = ItemMgr.i.GetStdItem(item.sId);
        if (std == null || std.bagTypeSub == null)
        {
            return false;
        }
        foreach (TypeSub typeSub in std.bagTypeSub)
        {
            if (typeSub.type == (int)gNowType && (gNowSub == 0 || typeSub.sub == gNowSub))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cells of the tab: its items, the empty cells up to its number of cells, the last cell.
    /// </summary>
    public void FreshList()
    {
        List<YxWrapItemData> cells = new List<YxWrapItemData>();
        foreach (BagItem item in BagMgr.i.MyBag)
        {
            if (IsOnTab(item))
            {
                cells.Add(new BagWrapItemData(item, false));
            }
        }
        int gridCount = BagMgr.i.GetBagGrid((int)gNowType, gNowSub);
        while (cells.Count < gridCount)
        {
            cells.Add(new BagWrapItemData(null, false));
        }
        cells.Add(new BagWrapItemData(null, true));
        MakeCells(cells.Count);
        wrapContent.ItemList = cells;
        if (selItem != null && !BagMgr.i.MyBag.Contains(selItem))
        {
            selItem = null;
        }
        ShowDetail();
    }

    /// <summary>
    /// The list has a cell for each entry: the cells missing are made here (the bag's prefab, with
    /// its cells, is not part of the build). A cell's own reference to the bag is a blank bag
    /// made with it; that one is hidden, and a choice made on it goes to this bag.
    /// </summary>
    private void MakeCells(int count)
    {
        BagItemAttr[] cells = wrapContent.GetComponentsInChildren<BagItemAttr>(true);
        for (int n = cells.Length; n < count; n++)
        {
            GameObject cell = new GameObject("item" + n);
            cell.transform.parent = wrapContent.transform;
            cell.AddComponent<BagItemAttr>();
            foreach (BagUI blank in cell.GetComponentsInChildren<BagUI>(true))
            {
                blank.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A cell was chosen: its item shows in the detail panel; while the market picks goods to sell
    /// (isSaleState), it is the goods of the listing being made.
    /// </summary>
    public void OnClickGoodsItem(GameObject cell)
    {
        if (this != i)
        {
            if (i != null)
            {
                i.OnClickGoodsItem(cell);
            }
            return;
        }
        BagItemAttr attr = cell.GetComponent<BagItemAttr>();
        if (attr == null || attr.mData == null)
        {
            return;
        }
        if (selAttr != null)
        {
            selAttr.Selected = false;
        }
        selAttr = attr;
        selAttr.Selected = true;
        selItem = attr.mData;
        ShowDetail();
        if (isSaleState)
        {
            TradeData data = new TradeData();
            data.item = selItem;
            TradeUI.i.SetSoldItem(data);
        }
    }

    private void ShowDetail()
    {
        NGUITools.SetActive(panelDetail, selItem != null);
        if (selItem == null)
        {
            return;
        }
        StdItem std = selItem.std;
        lblName.text = std.name;
        lblDes.text = std.des;
        lblNum.text = selItem.num.ToString();
        if (selItem.isExpire)
        {
            lblExpire.text = LocalLang.ITEM_EXPIRED;
        }
        else if (std.expire > 0)
        {
            lblExpire.text = CommonUtils.GetFormatDate(selItem.expireDay, "yyyy-MM-dd HH:mm");
        }
        else
        {
            lblExpire.text = string.Empty;
        }
        UnityTools.GetRes<Texture>(GameTool.GetIcon(std.iconId), std.iconId, UnityTools.TextureCallBack, texIcon, true);
    }

    public void OnClickTab(GameObject btn)
    {
        if (btn == btnFeed)
        {
            gNowType = BagUITypeDef.FEED;
        }
        else if (btn == btnDress)
        {
            gNowType = BagUITypeDef.DRESS;
        }
        else if (btn == btnPaint)
        {
            gNowType = BagUITypeDef.PAINT;
        }
        gNowSub = 0;
        selItem = null;
        FreshList();
    }

    /// <summary>
    /// Uses the item chosen as its kind says: a consumable or card is used on the pet chosen,
    /// clothes are put on it, a house item is placed where the player is and the placing sent.
    /// </summary>
    public void OnClickUse()
    {
        if (selItem == null)
        {
            return;
        }
        BagLogic bagLogic = GetLogic<BagLogic>();
        PetData pet = GlobalParameters.CurSelectedMyPetData;
        switch ((ItemTypes)selItem.Type)
        {
            case ItemTypes.CONSUMABLES:
            case ItemTypes.ITEM:
                System.Type putOut = ItemFactory.GetCompnentType(selItem);
                if (putOut != null && putOut != typeof(ItemBase))
                {
                    // A pot, a wash or a toy (what ItemFactory gives a component of its own) is
                    // put out in the room in front of the camera; the bag and the menu close to
                    // show it.
                    Vector3 pos = GlobalParameters.Instance.ActCamera.localPosition;
                    pos.y = GlobalParameters.CurFloorPositionY;
                    pos.z = (House.i.ActScope[2] + House.i.ActScope[3]) / 2;
                    ItemFactory.CreateItem(selItem, pos, (tf, param) => { }, null);
                    UIParent.GetUI<MenuUI>().MenuClose();
                    OnClickClose(null);
                    break;
                }
                bagLogic.UseDisposableBagItem(selItem, pet);
                break;
            case ItemTypes.PET:
            case ItemTypes.CLOTH:
                if (pet != null)
                {
                    bagLogic.ChangeCloth(selItem.sId + "_" + selItem.idx + "_" + pet.m_PetId);
                }
                break;
            case ItemTypes.FURNITURE:
            case ItemTypes.FIXTURES:
                selItem.location = GlobalParameters.CurLocation;
                bagLogic.SubmitPlace(new List<BagItem> { selItem });
                if (PaintMgr.i.GetPaintItemTransform(selItem) == null)
                {
                    PaintMgr.i.AddPaintItem(selItem);
                }
                break;
        }
    }

    /// <summary>
    /// An item whose time ran out is repaired, after the price is confirmed.
    /// </summary>
    public void OnClickRepair()
    {
        if (selItem != null && selItem.isExpire)
        {
            GetLogic<BagLogic>().ItemExpire(selItem, selAttr);
        }
    }

    public void OnClickDelete()
    {
        if (selItem != null)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_DELETE_ITEM, selItem.std.name), OnDeleteOK, selItem);
        }
    }

    private void OnDeleteOK(object param)
    {
        GetLogic<BagLogic>().DeleteItem(new List<BagItem> { param as BagItem });
    }

    public void OnClickShop()
    {
        ShopUI.OpenUI(0, 0, 0);
    }

    public void HideBtnRecycle(bool hide)
    {
        NGUITools.SetActive(btnRecycle, !hide);
    }

    public void HideBtnShop(bool hide)
    {
        NGUITools.SetActive(btnShop, !hide);
    }

    public void OnClickClose(GameObject btn)
    {
        UIParent.RemoveUI<BagUI>();
    }
}

using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// A gift of the gift screen's list: an item of xml/cfg_gift.
/// </summary>
public class GiftItemData : YxWrapItemData
{
    public StdItem item;
}

/// <summary>
/// A row of the gift screen's list: the gift's icon, its name and how many of it the player has;
/// a tap chooses it.
/// </summary>
public class GiftItem : YxWrapItemAttr
{
    public UITexture icon;
    public UILabel lbName;
    public UILabel lbNum;

    private GiftItemData giftData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        giftData = data as GiftItemData;
        FreshLanguage();
        lbName.text = giftData.item.name;
        BagItem held = BagMgr.i.GetDataByItemId(giftData.item.sId);
        lbNum.text = (held == null ? 0 : held.num).ToString();
        GameTool.LoadAndSetIconTexure(giftData.item.iconId, icon);
    }

    public void OnClickItem()
    {
        UIParent.GetUI<GiftUI>().ChooseGift(giftData.item);
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbName, lbNum);
    }
}

/// <summary>
/// The gift screen, opened for the player a gift goes to (PhbUI's rows): it names the receiver,
/// lists the gifts of cfg_gift (GiftMgr) and sends the chosen one with the words typed (GiftDto,
/// gift cmd "2"; GiftAction spends the item).
/// </summary>
public class GiftUI : YxBaseUI
{
    public UILabel lbTitle;
    public UILabel lbReceiver;
    /// <summary>
    /// The name of the gift chosen.
    /// </summary>
    public UILabel lbGift;
    public UIInput iptWords;
    public YxUIWrapContent giftWrap;

    private static GiftType m_type;
    private static UserData m_user;

    private StdItem chosenGift;

    public static void Open(GiftType type, UserData user)
    {
        m_type = type;
        m_user = user;
        UIParent.AddUIToLayer<GiftUI>(UILayerDef.MiddleLayer);
    }

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.SEND_GIFT;
        lbReceiver.text = m_user == null ? string.Empty : m_user.m_NickName;
        lbGift.text = string.Empty;
        List<YxWrapItemData> gifts = new List<YxWrapItemData>();
        foreach (string itemId in GiftMgr.i.giftItemIds)
        {
            StdItem item = ItemMgr.i.GetStdItem(itemId);
            if (item != null)
            {
                gifts.Add(new GiftItemData { item = item });
            }
        }
        giftWrap.ItemList = gifts;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbTitle, lbReceiver, lbGift);
        GameTool.SetInputFont(iptWords);
    }

    public void ChooseGift(StdItem item)
    {
        chosenGift = item;
        lbGift.text = item.name;
    }

    /// <summary>
    /// Sends the chosen gift and the words to the receiver; with no gift chosen a tip asks for one.
    /// </summary>
    public void OnClickSend()
    {
        if (chosenGift == null)
        {
            TipMgr.i.Alert(LocalLang.CHOOSE_GIFT);
            return;
        }
        GiftDto dto = GameTool.GetDto<GiftDto>();
        dto.msg = "gift";
        dto.cmd = "2";
        dto.tUserId = m_user.userId;
        dto.itemId = chosenGift.sId;
        dto.sendWord = iptWords.value;
        dto.uiCallback = FreshUI;
        GameBridge.yxClient.SendHTTP(dto);
    }

    /// <summary>
    /// The gift is sent (GiftAction has spent it): the note tells it and the screen closes.
    /// </summary>
    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            NoticeUI.INote(LocalLang.SEND_GIFT_SUCC);
            UIParent.RemoveUI<GiftUI>();
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<GiftUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}

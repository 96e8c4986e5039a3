using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// News and message board: the public notices (msg "gg"), the fresh news of the home's owner
/// (msg "msg", FreshNewsDto) and the owner's message board (msg "msg_board", MsgBoradDto), each
/// asked for when the screen opens and listed from its reply. A message opens in MsgViewDialog,
/// from which the player replies (the leave-message dialog), deletes the message or blacklists its
/// author.
/// </summary>
public class NewsAndBoradUI : YxBaseUI
{
    public YxUIWrapContent noticeWrap;
    public YxUIWrapContent newsWrap;
    public YxUIWrapContent boradWrap;
    public MsgViewDialog msgViewDialog;
    public GameObject leaveMsgDialog;
    public UIInput iptLeaveMsg;

    private static NewsAndBoradUI ins;

    public static NewsAndBoradUI i
    {
        get
        {
            return ins;
        }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<NewsAndBoradUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        GameTool.SetActive(false, msgViewDialog.gameObject, leaveMsgDialog);
        RequestNotices();
        RequestNews();
        RequestBorad();
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// The owner of the home the player is in: another player's while visiting, the player's own
    /// otherwise.
    /// </summary>
    private int OwnerUserId
    {
        get
        {
            return UserMgr.i.IsMyRoom ? UserMgr.i.MyUserId : UserMgr.i.curVisitUserId;
        }
    }

    #region 公告

    void RequestNotices()
    {
        BaseDto dto = GameTool.GetDto<BaseDto>();
        dto.msg = "gg";
        dto.cmd = "1";
        dto.uiCallback = FreshNotices;
        GameBridge.yxClient.SendHTTP(dto);
    }

    /// <summary>
    /// The notices of the reply's "gg_list".
    /// </summary>
    void FreshNotices(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            noticeWrap.ItemList = Rows<PublicNoticeData>(dto, "gg_list", (data, row) => data.Parse(row));
        }
    }
    #endregion

    #region 新鲜事

    void RequestNews()
    {
        FreshNewsDto dto = GameTool.GetDto<FreshNewsDto>();
        dto.msg = "msg";
        dto.cmd = "1";
        dto.uiCallback = FreshNews;
        GameBridge.yxClient.SendHTTP(dto);
    }

    /// <summary>
    /// The news of the reply's "msg_list", each a notice of its author.
    /// </summary>
    void FreshNews(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            newsWrap.ItemList = Rows<PublicNoticeData>(dto, "msg_list", (data, row) => data.Parse(row));
        }
    }

    /// <summary>
    /// The rows of the reply's list key, each a T filled by parse.
    /// </summary>
    static List<YxWrapItemData> Rows<T>(BaseDto dto, string key, System.Action<T, Hashtable> parse) where T : YxWrapItemData, new()
    {
        List<YxWrapItemData> lst = new List<YxWrapItemData>();
        ArrayList list = dto.GetRecd<ArrayList>(key);
        if (list != null)
        {
            foreach (object row in list)
            {
                T data = new T();
                parse(data, row as Hashtable);
                lst.Add(data);
            }
        }
        return lst;
    }
    #endregion

    #region 留言板

    void RequestBorad()
    {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.msg = "msg_board";
        dto.cmd = "1";
        dto.tUserId = OwnerUserId;
        dto.uiCallback = FreshBorad;
        GameBridge.yxClient.SendHTTP(dto);
    }

    /// <summary>
    /// The messages of the reply's "msg_board_list".
    /// </summary>
    void FreshBorad(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            boradWrap.ItemList = Rows<MsgBoradData>(dto, "msg_board_list", (data, row) => data.Parse(row));
        }
    }

    /// <summary>
    /// Opens a message of the board in MsgViewDialog.
    /// </summary>
    public void OpenMsgView(MsgBoradData data)
    {
        msgViewDialog.Open(data);
    }

    /// <summary>
    /// The leave-message dialog, its input holding text (a reply's "reply name:").
    /// </summary>
    public void OpenLeaveMsgDialog(string text)
    {
        GameTool.SetActive(true, leaveMsgDialog);
        iptLeaveMsg.value = text;
    }

    /// <summary>
    /// Leaves the typed message on the owner's board; the board is asked for again once it is
    /// there.
    /// </summary>
    public void OnClickSendLeaveMsg()
    {
        if (CommonUtils.IsEmpty(iptLeaveMsg.value))
        {
            TipMgr.i.Alert(string.Format(LocalLang.IS_NULL, LocalLang.CONTENT));
            return;
        }
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.msg = "msg_board";
        dto.cmd = "2";
        dto.tUserId = OwnerUserId;
        dto.content = iptLeaveMsg.value;
        dto.uiCallback = OnLeaveMsgBack;
        GameBridge.yxClient.SendHTTP(dto);
        GameTool.SetActive(false, leaveMsgDialog);
    }

    void OnLeaveMsgBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            iptLeaveMsg.value = string.Empty;
            RequestBorad();
        }
    }

    public void OnClickCloseLeaveMsg()
    {
        GameTool.SetActive(false, leaveMsgDialog);
    }

    /// <summary>
    /// Deletes a message; it leaves the list once the server has deleted it.
    /// </summary>
    public void DelMsg(MsgBoradData data)
    {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.msg = "msg_board";
        dto.cmd = "3";
        dto.id = data.id;
        dto.uiCallback = OnDelMsgBack;
        dto.uiCallbackParam = data;
        GameBridge.yxClient.SendHTTP(dto);
    }

    void OnDelMsgBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            List<YxWrapItemData> lst = new List<YxWrapItemData>(boradWrap.ItemList);
            lst.Remove(dto.uiCallbackParam as MsgBoradData);
            boradWrap.ItemList = lst;
        }
    }

    /// <summary>
    /// Puts the message's author on the player's blacklist (FrdMgr).
    /// </summary>
    public void AddToBlackList(MsgBoradData data)
    {
        FrdMgr.i.SendAddBlack(data.userData.userId);
    }
    #endregion

    public void OnClickClose()
    {
        UIParent.RemoveUI<NewsAndBoradUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}

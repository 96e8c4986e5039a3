using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// A row of the message board (NewsAndBoradUI): the author, the text and the time; a tap opens
/// the message (MsgViewDialog).
/// </summary>
public class MsgBoradItem : YxWrapItemAttr
{
    public UILabel lbName;
    public UILabel lbContent;
    public UILabel lbTime;

    private MsgBoradData msgBoradData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        msgBoradData = data as MsgBoradData;
        if (msgBoradData == null)
        {
            return;
        }
        FreshLanguage();
        lbName.text = msgBoradData.userData.m_NickName;
        lbContent.text = msgBoradData.Content;
        lbTime.text = msgBoradData.DisplayPublishTime;
    }

    public void OnClickItem()
    {
        NewsAndBoradUI.i.OpenMsgView(msgBoradData);
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbName, lbContent, lbTime);
    }
}

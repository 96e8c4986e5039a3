using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// A row of the notices' and the news' lists (NewsAndBoradUI): the text with its author, and the
/// time it was published.
/// </summary>
public class PublicNoticeItem : YxWrapItemAttr
{
    public UILabel lbContent;
    public UILabel lbTime;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        PublicNoticeData notice = data as PublicNoticeData;
        if (notice == null)
        {
            return;
        }
        FreshLanguage();
        lbContent.text = notice.Content;
        lbTime.text = notice.DisplayPublishTime;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbContent, lbTime);
    }
}

using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// One task of the tasks screen (TaskUI): its name, description, progress against its target and
/// rewards (TaskItem.strReward's goods, gold and experience, each its item's name and amount).
/// </summary>
public class TaskWrapItem : YxWrapItemAttr
{
    public UILabel lbName;
    public UILabel lbDesc;
    public UILabel lbProgress;
    public UILabel lbReward;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        TaskWrapItemData row = (TaskWrapItemData)data;
        TaskItem item = row.item;
        GameTool.SetUILabelText(lbName, item.strTaskName);
        GameTool.SetUILabelText(lbDesc, item.strTaskDesc);
        GameTool.SetUILabelText(lbProgress, row.data.nTaskProgress + "/" + item.nTargetNum);
        string reward = Reward(item.strRewardGoodsId, item.strRewardGoodsNum) + Reward(item.strRewardGoldId, item.strRewardGoldNum) + Reward(item.strRewardExpId, item.strRewardExpNum);
        GameTool.SetUILabelText(lbReward, reward.Trim());
    }

    /// <summary>
    /// " name x num" of a reward, empty when the task gives none of that kind.
    /// </summary>
    private static string Reward(string id, string num)
    {
        if (string.IsNullOrEmpty(num))
        {
            return string.Empty;
        }
        ItemDescription des = ItemMgr.i.GetItemDes(id);
        return " " + (des == null ? id : des.name) + "x" + num;
    }
}

/// <summary>
/// A row of the tasks screen: the task and its record.
/// </summary>
public class TaskWrapItemData : YxWrapItemData
{
    public TaskItem item;
    public TaskData data;

    public TaskWrapItemData(TaskItem item, TaskData data)
    {
        this.item = item;
        this.data = data;
    }
}

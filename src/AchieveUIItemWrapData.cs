/*
 * Row data for the achievement list: a type entry with its index and name, and an achievement
 * entry with its config item, progress data and reward item.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;

public class AchievementUITypeInfo : YxWrapItemData
{
    public int nTypeIndex;
    public string strName = string.Empty;
}

public class AchieveUIItemWrapData : YxWrapItemData
{
    public int nID;
    public AchievementItem item;
    public AchievementData data;
    public StdItem rewardStdItem;

    /// <summary>
    /// Looks at dest's state first. A null dest or one without data gives 1, and a claimed or
    /// target-reached dest gives -1; only then does this entry's own progress count. For example,
    /// dest at 2 of 5 and this at 5 of 5 gives 1.
    /// </summary>
    public int CompareTo(AchieveUIItemWrapData dest)
    {
        if (dest == null)
        {
            return 1;
        }
        if (dest.data == null)
        {
            return 1;
        }
        if (dest.data.nStatus == 1)//已经领奖
        {
            return -1;
        }
        if (dest.data.nProgress >= dest.item.nTargetNum)//已达目标
        {
            return -1;
        }
        // An entry without data has not reached its target.
        if (data != null && data.nProgress >= item.nTargetNum)
        {
            return 1;
        }
        return 0;
    }

    public override string ToString()
    {
        // Reads fields from both item and data, so both must be set.
        return string.Concat(new object[] { item.strName, "nstatus", data.nStatus, "nprogress", data.nProgress, "targetNum", item.nTargetNum });
    }
}

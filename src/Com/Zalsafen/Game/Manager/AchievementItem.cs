namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One achievement of xml/lan/&lt;lang&gt;/cfg_achieve: its tab (type), the action whose count
    /// moves it, the count to reach and the reward given when it is taken.
    /// </summary>
    public class AchievementItem
    {
        public int nID;

        /// <summary>
        /// The tab it is listed under (YxTabButton.tabValue of AchievementUI's tabs, "1" to "6").
        /// </summary>
        public string strType = string.Empty;

        public string strName = string.Empty;
        public string strDesc = string.Empty;

        /// <summary>
        /// The action whose count moves the progress (AchievementMgr.UpdateAchievementProgress).
        /// </summary>
        public ETaskActionType actionType;

        public int nTargetNum;

        public string strRewardId = string.Empty;
        public string strRewardNum = string.Empty;
    }
}

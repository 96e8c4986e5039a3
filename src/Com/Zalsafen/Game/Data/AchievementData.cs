using System.Collections;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// A player's progress on one achievement, as the achieve reply gives it: "id", the count
    /// reached ("val") and whether the reward is taken ("status", ENUM_MissionStatus).
    /// </summary>
    public class AchievementData
    {
        public int id;
        public int nProgress;
        public int nStatus;

        public void Parse(Hashtable table)
        {
            if (table == null)
                return;
            id = CommonUtils.GetVal<int>(table, "id");
            nProgress = CommonUtils.GetVal<int>(table, "val");
            nStatus = CommonUtils.GetVal<int>(table, "status");
        }
    }
}

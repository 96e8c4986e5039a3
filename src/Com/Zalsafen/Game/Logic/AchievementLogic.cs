using System.Collections.Generic;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The achievement requests (msg "achieve", AchievementAction) and the rows AchievementUI lists.
    /// </summary>
    public class AchievementLogic : ABaseLogic
    {
        public const string MSG = "achieve";

        /// <summary>
        /// Asks for the progress of the player dto.userId (cmd "1"; 0 or the player's own id for
        /// the player's own).
        /// </summary>
        public void GetAchieveData(AchievementDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Sends the player's new progress (cmd "2", dto.strUpdateAchieve).
        /// </summary>
        public void UpdateAchieve(AchievementDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Takes the reward of the achievement dto.id (cmd "3").
        /// </summary>
        public void RewardAchieve(AchievementDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// The rows of a tab: each achievement of that type with the shown player's progress.
        /// </summary>
        public List<YxWrapItemData> GetTypeWrapItemList(string type)
        {
            List<YxWrapItemData> list = new List<YxWrapItemData>();
            foreach (AchievementItem item in AchievementMgr.i.GetAchieveItemsByType(type))
            {
                AchieveUIItemWrapData data = new AchieveUIItemWrapData();
                data.id = item.nID;
                data.nID = item.nID;
                data.item = item;
                data.data = AchievementMgr.i.GetAchieveData(item.nID);
                data.rewardStdItem = ItemMgr.i.GetStdItem(item.strRewardId);
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Lists the tab of that type again on the open AchievementUI (its current tab).
        /// </summary>
        public void FreshItemList(string type)
        {
            if (AchievementUI.i != null)
            {
                AchievementUI.i.FreshUI(null);
            }
        }
    }
}

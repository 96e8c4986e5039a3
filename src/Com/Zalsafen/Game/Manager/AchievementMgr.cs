using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Achievements: holds the entries of xml/lan/&lt;lang&gt;/cfg_achieve and the player's
    /// progress on them (the achieve replies, AchievementAction).
    /// </summary>
    public class AchievementMgr
    {
        private static AchievementMgr _i;

        public static AchievementMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new AchievementMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// The achievements of cfg_achieve in their order, and by id.
        /// </summary>
        private List<AchievementItem> itemList = new List<AchievementItem>();
        private Dictionary<int, AchievementItem> itemDict = new Dictionary<int, AchievementItem>();

        /// <summary>
        /// The player's own progress, by achievement id.
        /// </summary>
        private Dictionary<int, AchievementData> myDataDict = new Dictionary<int, AchievementData>();

        /// <summary>
        /// The progress AchievementUI shows: the player's own, or a visited player's after asking
        /// for theirs.
        /// </summary>
        private Dictionary<int, AchievementData> shownDataDict;

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_achieve: each entry (id, type, name, desc, action,
        /// target, reward_id, reward_num) becomes an AchievementItem. No text keeps the old entries.
        /// </summary>
        public string xml
        {
            set
            {
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                itemList.Clear();
                itemDict.Clear();
                foreach (XmlNode node in XMLFactory.GetChildNodes(value))
                {
                    if (node.Attributes == null || node.Attributes["id"] == null)
                    {
                        continue;
                    }
                    AchievementItem item = new AchievementItem();
                    item.nID = XMLFactory.IntAttr(node, "id");
                    item.strType = XMLFactory.Attr(node, "type");
                    item.strName = XMLFactory.Attr(node, "name");
                    item.strDesc = XMLFactory.Attr(node, "desc");
                    item.actionType = (ETaskActionType)XMLFactory.IntAttr(node, "action");
                    item.nTargetNum = XMLFactory.IntAttr(node, "target");
                    item.strRewardId = XMLFactory.Attr(node, "reward_id");
                    item.strRewardNum = XMLFactory.Attr(node, "reward_num");
                    itemList.Add(item);
                    itemDict[item.nID] = item;
                }
            }
        }

        /// <summary>
        /// A ResCallback for the text of cfg_achieve (AchievementUI loads it so when there is no
        /// Global).
        /// </summary>
        public void OnXmlLoaded(string path, string name, object obj, object param)
        {
            xml = obj as string;
        }

        public AchievementItem GetAchieveItem(int id)
        {
            AchievementItem item;
            itemDict.TryGetValue(id, out item);
            return item;
        }

        /// <summary>
        /// The achievements of a tab (AchievementItem.strType), in the order of cfg_achieve.
        /// </summary>
        public List<AchievementItem> GetAchieveItemsByType(string type)
        {
            List<AchievementItem> result = new List<AchievementItem>();
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].strType == type)
                {
                    result.Add(itemList[i]);
                }
            }
            return result;
        }

        public int nAchievementTotalCount
        {
            get
            {
                return itemList.Count;
            }
        }

        /// <summary>
        /// How many of the shown player's achievements have reached their target (taken or not).
        /// </summary>
        public int nHaveDoneAchievementNum
        {
            get
            {
                int num = 0;
                foreach (AchievementData data in ShownDataDict.Values)
                {
                    AchievementItem item = GetAchieveItem(data.id);
                    if (item != null && (data.nStatus == (int)ENUM_MissionStatus.E_TAKE_REWARD || data.nProgress >= item.nTargetNum))
                    {
                        num++;
                    }
                }
                return num;
            }
        }

        private Dictionary<int, AchievementData> ShownDataDict
        {
            get
            {
                return shownDataDict ?? myDataDict;
            }
        }

        /// <summary>
        /// The shown player's progress on an achievement; one not started yet gets a record at 0.
        /// </summary>
        public AchievementData GetAchieveData(int id)
        {
            return GetOrAdd(ShownDataDict, id);
        }

        private static AchievementData GetOrAdd(Dictionary<int, AchievementData> dict, int id)
        {
            AchievementData data;
            if (!dict.TryGetValue(id, out data))
            {
                data = new AchievementData();
                data.id = id;
                dict[id] = data;
            }
            return data;
        }

        /// <summary>
        /// The "achieve_data" of the achieve reply (cmd "1"): the entries, by id, of the player's
        /// own progress (isMine) or of the visited player's, which becomes the shown one.
        /// </summary>
        public void ParseAchieveData(Hashtable table, bool isMine)
        {
            Dictionary<int, AchievementData> dict = isMine ? myDataDict : new Dictionary<int, AchievementData>();
            if (table != null)
            {
                foreach (object value in table.Values)
                {
                    AchievementData data = new AchievementData();
                    data.Parse(value as Hashtable);
                    dict[data.id] = data;
                }
            }
            shownDataDict = isMine ? null : dict;
        }

        /// <summary>
        /// The reward of an achievement of the player's own has been taken.
        /// </summary>
        public void SetRewarded(int id)
        {
            GetOrAdd(myDataDict, id).nStatus = (int)ENUM_MissionStatus.E_TAKE_REWARD;
        }

        /// <summary>
        /// The action was done num times: the player's achievements of that action move on; each
        /// that reaches its target now shows AchievementNoticeUI, and the new progress goes to the
        /// server (achieve, cmd "2", "id_progress" entries joined by commas).
        /// </summary>
        public void UpdateAchievementProgress(ETaskActionType actionType, int num)
        {
            List<string> updated = new List<string>();
            for (int i = 0; i < itemList.Count; i++)
            {
                AchievementItem item = itemList[i];
                if (item.actionType != actionType)
                {
                    continue;
                }
                AchievementData data = GetOrAdd(myDataDict, item.nID);
                if (data.nProgress >= item.nTargetNum)
                {
                    continue;
                }
                data.nProgress += num;
                updated.Add(data.id + "_" + data.nProgress);
                if (data.nProgress >= item.nTargetNum)
                {
                    AchievementNoticeUI.PopDoneNotice(item.nID);
                }
            }
            if (updated.Count == 0 || GameBridge.yxClient == null)
            {
                return;
            }
            AchievementDto dto = GameTool.GetDto<AchievementDto>();
            dto.strUpdateAchieve = string.Join(",", updated.ToArray());
            GameBridge.logicMgr.GetLogic<AchievementLogic>().UpdateAchieve(dto);
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using GameEngine.Core;
using Message.Common.Constant;
using Message.Manager.CustomType;
#region 任务数据

namespace Com.Zalsafen.Game.Manager
{
	public class TaskItem
	{
		#region Members
		// 任务需要的最低等级
		public int nNeedLevel = 0;
		public string strTaskName = string.Empty;

		public string strTaskDesc = string.Empty;

		public string strIcon = string.Empty;
		// 完成任务的Action类型
		public int nType = 0;
		public string strActionTarget = string.Empty;
        public string strRewardGoldNum = string.Empty;
        public string strRewardGoldId = string.Empty;
        public string strRewardExpNum = string.Empty;
        public string strRewardExpId = string.Empty;
        public string strRewardGoodsNum = string.Empty;
        public string strRewardGoodsId = string.Empty;

		// 任务目标数量
		public int nTargetNum = 0;
		public int nActionID = 0;
		// 任务ID
		public int nTaskId=0;

		public int nGuideNum = 0;

		// 上个任务的ID
		public int preTaskId = 0;

		// 奖励的数量
		public int nRewardCount = 0;

        /// <summary>
        /// Input is comma-separated entries of underscore-joined fields; the first field picks the
        /// reward kind. Entries with fewer than two fields or an unknown kind are skipped.
        /// </summary>
        public string strReward
        {
            set
            {
                string[] rewards = value.Split(',');
                for (int i = 0; i < rewards.Length; i++)
                {
                    string[] reward = rewards[i].Split('_');
                    if (reward.Length >= 2)
                    {
                        switch (reward[0])
                        {
                            // Goods entries need three fields, type_id_num. Each later entry of a
                            // kind overwrites the earlier id and amount, but nRewardCount still
                            // counts every entry, so "2_100,2_50" keeps 50 and counts 2.
                            case "1":
                                strRewardGoodsId = reward[1];
                                strRewardGoodsNum = reward[2];
                                nRewardCount++;
                                break;
                            case "2":
                                // Gold and exp carry only an amount, so their item id is fixed
                                // here.
                                strRewardGoldId = "60a00101";
                                strRewardGoldNum = reward[1];
                                nRewardCount++;
                                break;
                            case "3":
                                strRewardExpId = "60f00101";
                                strRewardExpNum = reward[1];
                                nRewardCount++;
                                break;
                        }

                    }
                }
            }
        }


		#endregion

	}
}
#endregion

#region 任务明细

namespace Com.Zalsafen.Game.Manager
{
	public class TaskRecord
	{
		public bool init = false;
		public bool isNull = false;
		public int skipGuide = 0;
		public bool isSkipGuide
		{
			get
			{
				// Only the value 1 means the guide is skipped; any other value does not.
				return skipGuide == 1;
			}
		}
		public List<TaskData> dataList = new List<TaskData>();

		public Dictionary<int, TaskData> dataDict = new Dictionary<int, TaskData>();

		/// <summary>
		/// 任务等级-任务ID
		/// </summary>
		public Dictionary<int, int> completeDict = new Dictionary<int, int>();

		/// <summary>
		/// 完成的日常任务
		/// </summary>
		public Dictionary<int, int> dailyTaskCompleteDict = new Dictionary<int, int>();

		/// <summary>
		/// 完成的循环任务
		/// </summary>
		public Dictionary<int, int> repeateTaskCompleteDict = new Dictionary<int, int>();

		public bool bIsRewarded = false;

		public TaskData GetTaskData(int taskId)
		{
			if (dataDict.ContainsKey(taskId))
			{
				return dataDict[taskId];
			}
			return null;
		}

        public bool isDoneAllDailyTask()
        {
			// Daily tasks are done once five distinct task entries are recorded as complete. This
			// reads the shared TaskMgr record, not this instance's dictionary.
			int totalCount = 5;
			int cur = TaskMgr.i.taskRecord.dailyTaskCompleteDict.Count;
			if (cur >= totalCount)
				return true;
			else
				return false;
        }
	}
}

#endregion

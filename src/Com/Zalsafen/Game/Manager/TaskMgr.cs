using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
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
        /// reward kind. Entries with fewer than two fields (three for goods) or an unknown kind are
        /// skipped.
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
                                if (reward.Length > 2)
                                {
                                    strRewardGoodsId = reward[1];
                                    strRewardGoodsNum = reward[2];
                                    nRewardCount++;
                                }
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

#region 任务管理

namespace Com.Zalsafen.Game.Manager
{
	/// <summary>
	/// Tasks: holds the entries of xml/lan/&lt;lang&gt;/cfg_task and the player's task record.
	/// </summary>
	public class TaskMgr
	{
		private static TaskMgr _i;

		public static TaskMgr i
		{
			get
			{
				if (_i == null)
				{
					_i = new TaskMgr();
				}
				return _i;
			}
		}

		public TaskRecord taskRecord = new TaskRecord();

		/// <summary>
		/// A task came that the player has not looked at yet (MainUI marks the task button).
		/// </summary>
		public bool IsHaveNewTask;

		/// <summary>
		/// The tasks of cfg_task in their order, and by id.
		/// </summary>
		public List<TaskItem> taskItemList = new List<TaskItem>();
		private Dictionary<int, TaskItem> taskItemDict = new Dictionary<int, TaskItem>();

		/// <summary>
		/// The text of xml/lan/&lt;lang&gt;/cfg_task: each entry (id, name, desc, icon, level,
		/// action, action_target, target_num, action_id, guide, pre_id, reward) becomes a TaskItem,
		/// its reward parsed by TaskItem.strReward, and the task record gets the task's progress, 0
		/// for a task it does not hold yet. No text keeps the old entries.
		/// </summary>
		public string xml
		{
			set
			{
				if (CommonUtils.IsEmpty(value))
				{
					return;
				}
				taskItemList.Clear();
				taskItemDict.Clear();
				foreach (System.Xml.XmlNode node in XMLFactory.GetChildNodes(value))
				{
					if (CommonUtils.IsEmpty(XMLFactory.Attr(node, "id")))
					{
						continue;
					}
					TaskItem item = new TaskItem();
					item.nTaskId = XMLFactory.IntAttr(node, "id");
					item.strTaskName = XMLFactory.Attr(node, "name");
					item.strTaskDesc = XMLFactory.Attr(node, "desc");
					item.strIcon = XMLFactory.Attr(node, "icon");
					item.nNeedLevel = XMLFactory.IntAttr(node, "level");
					item.nType = XMLFactory.IntAttr(node, "action");
					item.strActionTarget = XMLFactory.Attr(node, "action_target");
					item.nTargetNum = XMLFactory.IntAttr(node, "target_num");
					item.nActionID = XMLFactory.IntAttr(node, "action_id");
					item.nGuideNum = XMLFactory.IntAttr(node, "guide");
					item.preTaskId = XMLFactory.IntAttr(node, "pre_id");
					item.strReward = XMLFactory.Attr(node, "reward");
					taskItemList.Add(item);
					taskItemDict[item.nTaskId] = item;

					if (taskRecord.GetTaskData(item.nTaskId) == null)
					{
						TaskData data = new TaskData();
						data.id = item.nTaskId;
						taskRecord.dataList.Add(data);
						taskRecord.dataDict[data.id] = data;
					}
				}
				taskRecord.init = true;
			}
		}

		public TaskItem GetTaskItem(int taskId)
		{
			TaskItem item;
			taskItemDict.TryGetValue(taskId, out item);
			return item;
		}

		/// <summary>
		/// How often each task action was done in this session.
		/// </summary>
		public Dictionary<ETaskActionType, int> actionCountDict = new Dictionary<ETaskActionType, int>();

		/// <summary>
		/// The action was done num times (bAdd; otherwise its count is num): its count and the
		/// progress of the tasks of that action (TaskItem.nType) go up, up to their target, for
		/// the tasks of that target (TaskItem.strActionTarget; an empty target is any). A task
		/// that reaches its target is new to the player (IsHaveNewTask). bWait: the action is a
		/// care that ends now (WaitUpdateTaskProgress); it counts the same.
		/// </summary>
		public void UpdateTaskProgress(ETaskActionType actionType, int num = 1, bool bAdd = true, string strTarget = "", bool bWait = false)
		{
			int count;
			actionCountDict.TryGetValue(actionType, out count);
			actionCountDict[actionType] = bAdd ? count + num : num;
			for (int i = 0; i < taskItemList.Count; i++)
			{
				TaskItem item = taskItemList[i];
				if (item.nType != (int)actionType)
				{
					continue;
				}
				if (!CommonUtils.IsEmpty(strTarget) && !CommonUtils.IsEmpty(item.strActionTarget) && strTarget != item.strActionTarget)
				{
					continue;
				}
				TaskData data = taskRecord.GetTaskData(item.nTaskId);
				if (data == null || data.nTaskProgress >= item.nTargetNum)
				{
					continue;
				}
				data.nTaskProgress = Mathf.Min(bAdd ? data.nTaskProgress + num : num, item.nTargetNum);
				if (data.nTaskProgress >= item.nTargetNum)
				{
					IsHaveNewTask = true;
				}
			}
		}

		/// <summary>
		/// UpdateTaskProgress at the end of a care (eating, drinking, bathing).
		/// </summary>
		public void WaitUpdateTaskProgress(ETaskActionType actionType, int num)
		{
			UpdateTaskProgress(actionType, num, true, string.Empty, true);
		}
	}
}

#endregion

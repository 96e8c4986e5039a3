using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The tasks screen (MainUI's task button): the tasks of cfg_task (TaskMgr) the player has, those of
/// the player's level or below whose task before (pre_id) is done, each a TaskWrapItem row with its
/// progress from the task record against its target, and its rewards.
/// </summary>
public class TaskUI : YxBaseUI
{
    public YxUIWrapContent wrapContent;

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TaskUI>(UILayerDef.MiddleLayer);
    }

    void Start()
    {
        // The player has looked at the tasks.
        TaskMgr.i.IsHaveNewTask = false;
        List<YxWrapItemData> rows = new List<YxWrapItemData>();
        foreach (TaskItem item in TaskMgr.i.taskItemList)
        {
            if (item.nNeedLevel <= UserMgr.i.MyUserData.m_nLv && (item.preTaskId == 0 || IsDone(TaskMgr.i.GetTaskItem(item.preTaskId))))
            {
                rows.Add(new TaskWrapItemData(item, TaskMgr.i.taskRecord.GetTaskData(item.nTaskId)));
            }
        }
        wrapContent.ItemList = rows;
    }

    /// <summary>
    /// The task's progress has reached its target.
    /// </summary>
    private static bool IsDone(TaskItem item)
    {
        return item != null && TaskMgr.i.taskRecord.GetTaskData(item.nTaskId).nTaskProgress >= item.nTargetNum;
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<TaskUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}

using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The robots' screen (MainUI's robot buttons), opened on the robot of the given kind: "feed_robot"
/// the care robot (UserData.careRobotType until careRobotEndTime), "defend_robot" the guard robot
/// (guardRobotType until guardRobotEndTime). It shows the kind, the robot at work (its type's name,
/// txt's CARE_ROBOT_n / GUARD_ROBOT_n) or none, and the time left.
/// </summary>
public class RobotUI : YxBaseUI
{
    public UILabel lbTitle;
    public UILabel lbState;
    public UILabel lbTime;

    public static void OpenUI(string robotType)
    {
        UIParent.AddUIToLayer<RobotUI>(UILayerDef.MiddleLayer).Show(robotType);
    }

    public void Show(string robotType)
    {
        UserData user = UserMgr.i.MyUserData;
        bool care = robotType == "feed_robot";
        string key = care ? "CARE_ROBOT" : "GUARD_ROBOT";
        int type = care ? (int)user.careRobotType : (int)user.guardRobotType;
        DateTime end = care ? user.careRobotEndTime : user.guardRobotEndTime;
        lbTitle.text = LangMgr.GetMsgContent(key);
        if (type == 0 || end <= BaseData.nowServerDateTime)
        {
            lbState.text = LangMgr.GetMsgContent("ROBOT_OFF");
            lbTime.text = string.Empty;
            return;
        }
        lbState.text = LangMgr.GetMsgContent(key + "_" + type);
        TimeSpan left = end.Subtract(BaseData.nowServerDateTime);
        lbTime.text = string.Format(LocalLang.REMAIN_TIME, left.Days, left.Hours, left.Minutes);
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<RobotUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}

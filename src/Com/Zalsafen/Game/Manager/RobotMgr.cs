using Com.Zalsafen.Common.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The robots the player hires (UserData.careRobotType until careRobotEndTime).
    /// </summary>
    public class RobotMgr
    {
        private static RobotMgr _i;

        public static RobotMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new RobotMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// A care robot that picks up is at work: the pets pick up the experience lying on the
        /// floor (PickedExp).
        /// </summary>
        public bool IsAutoPickExpOn
        {
            get
            {
                UserData user = UserMgr.i.MyUserData;
                return user != null && user.careRobotType == CareRobotType.Auto_Feed_Pick && user.careRobotEndTime > BaseData.nowServerDateTime;
            }
        }
    }
}

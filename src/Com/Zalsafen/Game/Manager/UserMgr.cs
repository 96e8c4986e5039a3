using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The player's account. The framework reads the user id (0 and "" before login).
    /// </summary>
    public class UserMgr
    {
        private static UserMgr _i;

        public int MyUserId;

        /// <summary>
        /// The player's own record, null until the user reply has come (ParseUserData).
        /// </summary>
        public UserData MyUserData;

        /// <summary>
        /// From the login reply: the session's random key and the days logged in in a row.
        /// </summary>
        public string loginRand;
        public int continueLoginDays;

        private UserMgr()
        {
        }

        public static UserMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new UserMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// A player's record from its table; the player's own one (isMyself) becomes MyUserData.
        /// </summary>
        public UserData ParseUserData(Hashtable table, bool isMyself)
        {
            UserData userData = new UserData();
            userData.Parse(table);
            if (isMyself)
            {
                MyUserData = userData;
            }
            return userData;
        }

        /// <summary>
        /// The records of a reply's list of other players (their tables): the friends list's rows,
        /// the park's players.
        /// </summary>
        public System.Collections.Generic.List<UserData> ParseUsers(ArrayList list)
        {
            System.Collections.Generic.List<UserData> users = new System.Collections.Generic.List<UserData>();
            if (list != null)
            {
                foreach (object item in list)
                {
                    if (item is Hashtable)
                    {
                        users.Add(ParseUserData((Hashtable)item, false));
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// The player whose home is visited (0: none, the player is at home) and that player's
        /// record, from the visit's reply (UserAction); in the park, the record of the player whose
        /// pet a baby is asked of (InterUI, RequestBabyUI).
        /// </summary>
        public int curVisitUserId;
        public UserData VisitData;

        /// <summary>
        /// The pets in the room the player is in, by their ids, with their moods (PetSpriteState);
        /// PetAICtrl keeps it as it builds and removes the pets.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, int> inPetsDict = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>
        /// The player is in their own home.
        /// </summary>
        public bool IsMyRoom
        {
            get
            {
                return curVisitUserId == 0 || curVisitUserId == MyUserId;
            }
        }

        /// <summary>
        /// A visit button shows for a player other than oneself and the one visited now.
        /// </summary>
        public bool ShowVisitBtn(int userId)
        {
            return userId != MyUserId && userId != curVisitUserId;
        }

        /// <summary>
        /// Visits cannot start from the park or a journey: a hint says so.
        /// </summary>
        public bool CanVisitAndHint(int userId)
        {
            if (GlobalParameters.CurLocation == Location.Park || GlobalParameters.CurLocation == Location.Travel)
            {
                TipMgr.i.Alert(LocalLang.CANT_OPT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for the player's record to visit their home (user, cmd "4"); the reply makes them
        /// the visited player.
        /// </summary>
        public void VisitByUserId(int userId)
        {
            UserDto dto = GameTool.GetDto<UserDto>();
            dto.tUserId = userId;
            GameBridge.logicMgr.GetLogic<UserLogic>().SendVisit(dto);
        }

        public string strMyUserId
        {
            get
            {
                return MyUserId == 0 ? string.Empty : MyUserId.ToString();
            }
        }
    }
}

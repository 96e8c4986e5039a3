using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The player's friends: their records (the friends list's rows) and user ids, sent with the
    /// minute ping to learn who is online, and the players the player has blacklisted. FrdAction
    /// hands the replies of its requests (FrdDto) here.
    /// </summary>
    public class FrdMgr
    {
        private static FrdMgr _i;

        public static FrdMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new FrdMgr();
                }
                return _i;
            }
        }

        private List<int> frdUserIdList = new List<int>();

        /// <summary>
        /// The user ids the player has blacklisted.
        /// </summary>
        private List<int> blackUserIdList = new List<int>();

        /// <summary>
        /// The friends' user ids; empty until the friend list has loaded.
        /// </summary>
        public List<int> GetFrdUserIdList()
        {
            return frdUserIdList;
        }

        /// <summary>
        /// The friends' records (nick name, level...) of the friend list's reply.
        /// </summary>
        private List<UserData> frdList = new List<UserData>();

        public List<UserData> GetFrdList()
        {
            return frdList;
        }

        /// <summary>
        /// The friend list has come from the server once.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Asks the server for the friend list (frd, cmd "1"): LoadUI asks once the user data has
        /// loaded (isFresh), the street's friends list asks only while no list has come yet.
        /// </summary>
        public void LoadFrdData(bool isFresh)
        {
            if (!isFresh && loaded)
            {
                return;
            }
            FrdDto dto = GameBridge.dtoMgr.GetDto<FrdDto>();
            dto.msg = "frd";
            dto.cmd = "1";
            GameBridge.yxClient.SendHTTP(dto);
        }

        /// <summary>
        /// The friend list's reply (frd, cmd "1"): frd_list and black_list, each a list of users.
        /// </summary>
        public void ParseFrdList(BaseDto dto)
        {
            frdUserIdList.Clear();
            blackUserIdList.Clear();
            ParseUserIds(dto.GetRecd<ArrayList>("frd_list"), frdUserIdList);
            ParseUserIds(dto.GetRecd<ArrayList>("black_list"), blackUserIdList);
            frdList = UserMgr.i.ParseUsers(dto.GetRecd<ArrayList>("frd_list"));
            loaded = true;
            FrdListUI ui = UIParent.GetUI<FrdListUI>();
            if (ui != null)
            {
                ui.FreshFrdList();
            }
        }

        /// <summary>
        /// Asks for the players near the last location the platform told (frd, cmd "6"); the reply
        /// goes to callback.
        /// </summary>
        public void LoadNearData(ParamDtoDelegate callback)
        {
            FrdDto dto = GameBridge.dtoMgr.GetDto<FrdDto>();
            dto.msg = "frd";
            dto.cmd = "6";
            dto.uiCallback = callback;
            GameBridge.yxClient.SendHTTP(dto);
        }

        private void ParseUserIds(ArrayList list, List<int> ids)
        {
            if (list == null)
            {
                return;
            }
            foreach (object item in list)
            {
                Hashtable table = item as Hashtable;
                int userId = table != null ? table.GetVal<int>("user_id") : CommonUtils.ParseInt(item.ToString());
                if (userId != 0 && !ids.Contains(userId))
                {
                    ids.Add(userId);
                }
            }
        }

        /// <summary>
        /// The player is a friend now (frd, cmd "2" succeeded).
        /// </summary>
        public void AddFrd(int userId)
        {
            if (userId != 0 && !frdUserIdList.Contains(userId))
            {
                frdUserIdList.Add(userId);
                // The list asks again for the friends' records when it next opens.
                loaded = false;
            }
        }

        /// <summary>
        /// Keeps the friends' user ids in the player's friend file (CallFunctions.InitFiles: "frd")
        /// when the friends list closes; the file stays open for the next time (FileMgr keeps a
        /// closed file as it is, so a second write to it would fail).
        /// </summary>
        public void SaveFrdToFile()
        {
            FileMgr.i.AddVal("frd", "frd_user_id", string.Join(",", frdUserIdList));
        }

        public bool ContainsFrd(int userId)
        {
            return frdUserIdList.Contains(userId);
        }

        public bool ContainsBlack(int userId)
        {
            return blackUserIdList.Contains(userId);
        }

        /// <summary>
        /// Asks the server to add the player as a friend (frd, cmd "2"); FrdAction adds them once
        /// the server has.
        /// </summary>
        public void SendAdd(int userId)
        {
            SendFrdCmd("2", userId);
        }

        /// <summary>
        /// Puts the player on the blacklist (frd, cmd "4"); the list holds the id once the server
        /// has done it.
        /// </summary>
        public void SendAddBlack(int userId)
        {
            SendFrdCmd("4", userId);
        }

        private void SendFrdCmd(string cmd, int userId)
        {
            FrdDto dto = GameBridge.dtoMgr.GetDto<FrdDto>();
            dto.msg = "frd";
            dto.cmd = cmd;
            dto.m_tUserId = userId;
            GameBridge.yxClient.SendHTTP(dto);
        }

        /// <summary>
        /// The player is on the blacklist now (frd, cmd "4" succeeded).
        /// </summary>
        public void AddBlack(int userId)
        {
            if (userId != 0 && !blackUserIdList.Contains(userId))
            {
                blackUserIdList.Add(userId);
            }
        }
    }
}

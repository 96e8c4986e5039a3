using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The loading sequence that LoadUI runs step by step: handshake, root, login, resource update,
    /// achievements, user data, bag, levels, then entering the game. Each step ends by calling its
    /// callback with the dto whose uiCallbackParam starts with the finished LoadProgress stage.
    /// </summary>
    public class LoadLogic : ABaseLogic
    {
        /// <summary>
        /// The saved account: the file "account" (Global.Awake) with these keys.
        /// </summary>
        public const string ACCOUNT_FILE = "account";
        public const string ACCOUNT_USER_NAME = "user_name";
        public const string ACCOUNT_PWD = "pwd";

        /// <summary>
        /// The handshake with the server; its reply raises HANDSHAKE, and CallFunctions.HandShake marks
        /// the dto HAND_SHAKE before the callback runs.
        /// </summary>
        public void HandShake(ParamDtoDelegate callback)
        {
            LoadDto dto = dtoMgr.GetDto<LoadDto>();
            dto.uiCallback = callback;
            client.HandShake(dto);
        }

        /// <summary>
        /// The resource root. The resources are all in the build (Resources), so the root is there at
        /// once: LOADED_ROOT is raised with the download's param holding the dto, and
        /// CallFunctions.LoadedRoot reads the configs and marks the dto LOADED_ROOT.
        /// </summary>
        public void LoadRoot(ParamDtoDelegate callback)
        {
            LoadDto dto = dtoMgr.GetDto<LoadDto>();
            dto.uiCallback = callback;
            DownLoadData data = new DownLoadData();
            data.param = dto;
            client.DispatchEvent(YxEventType.LOADED_ROOT, data);
        }

        /// <summary>
        /// The automatic login with the saved account.
        /// </summary>
        public void Login(ParamDtoDelegate callback)
        {
            string account = FileMgr.i.GetVal<string>(ACCOUNT_FILE, ACCOUNT_USER_NAME, string.Empty);
            string password = FileMgr.i.GetVal<string>(ACCOUNT_FILE, ACCOUNT_PWD, string.Empty);
            Login(callback, account, password);
        }

        /// <summary>
        /// Logs in with the account; the reply comes back marked LOGIN. Without an account the login
        /// fails here, with no request sent.
        /// </summary>
        public void Login(ParamDtoDelegate callback, string account, string password)
        {
            LoginDto dto = dtoMgr.GetDto<LoginDto>();
            dto.userName = account;
            dto.pwd = password;
            dto.uiCallback = callback;
            dto.uiCallbackParam = new object[] { LoadProgress.LOGIN };
            if (CommonUtils.IsEmpty(account))
            {
                dto.msg = "login";
                dto.cmd = "1";
                dto.resposeJSON = dto.GetSendJSONObject();
                dto.resposeJSON.AddRecv("ret_val", "1");
                dto.ExecuteUICallback();
                return;
            }
            logicMgr.GetLogic<LoginLogic>().Login(dto);
        }

        /// <summary>
        /// The resource update. Nothing is downloaded (the resources are in the build), so
        /// LOAD_UPD_RES is raised at once with nothing left to load, which CallFunctions.LoadUpdRes
        /// reports as LOADED_UPD_RES.
        /// </summary>
        public void UpdRes(ParamDtoDelegate callback)
        {
            LoadDto dto = dtoMgr.GetDto<LoadDto>();
            dto.uiCallback = callback;
            DownLoadData data = new DownLoadData();
            data.param = dto;
            client.DispatchEvent(YxEventType.LOAD_UPD_RES, new object[] { data, 0, 0 });
        }

        public void GetAchieve(ParamDtoDelegate callback)
        {
            Send("achieve", "1", callback, LoadProgress.LOAD_ACHIEVE);
        }

        public void GetUserData(ParamDtoDelegate callback)
        {
            Send("user", "1", callback, LoadProgress.LOAD_USER);
        }

        public void GetBag(ParamDtoDelegate callback)
        {
            Send("bag", "1", callback, LoadProgress.LOAD_BAG);
        }

        /// <summary>
        /// The levels. Their scenes are not part of the build, so there is nothing to load and the
        /// step ends at once; the house, which the game's level holds, is made (House.OpenScene).
        /// </summary>
        public void LoadLvls(ParamDtoDelegate callback)
        {
            House.OpenScene();
            LoadDto dto = dtoMgr.GetDto<LoadDto>();
            dto.uiCallback = callback;
            dto.uiCallbackParam = new object[] { LoadProgress.LOAD_LVL };
            dto.ExecuteUICallback();
        }

        /// <summary>
        /// The loading is over: the player is in the game, and the main screen shows the gift and
        /// online packages the player has (MainUI.EnterGame); the version's notes and the advert
        /// show as they decide (CommonTextAreaUI, ADUI).
        /// </summary>
        public void EnterGame()
        {
            client.IsEnterGame = true;
            if (MainUI.i != null)
            {
                MainUI.i.EnterGame();
            }
            CommonTextAreaUI.OpenUI();
            ADUI.OpenUI();
        }

        private void Send(string msg, string cmd, ParamDtoDelegate callback, LoadProgress progress)
        {
            LoadDto dto = dtoMgr.GetDto<LoadDto>();
            dto.msg = msg;
            dto.cmd = cmd;
            dto.uiCallback = callback;
            dto.uiCallbackParam = new object[] { progress };
            SendHTTPRequest(dto);
        }
    }
}

using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "login" (Global.BindActions). The reply goes on to the dto's UI
    /// callback, LoadUI.FreshUI at the LOGIN stage: a failed login there opens the login screen, a
    /// successful one carries the loading on.
    /// </summary>
    public class LoginAction : AbstractBaseAction
    {
        /// <summary>
        /// A login (cmd "1") or register (cmd "2") opens the player's session: its "login_data"
        /// gives the user id, the session key (kept as cookies for the next requests) and the days
        /// logged in; the account is kept so that the next start logs in by itself. A bind (cmd
        /// "3") keeps the bound name and password.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            JSONObject json = dto.resposeJSON;
            switch (dto.cmd)
            {
                case "1":
                case "2":
                    Hashtable loginData = json.GetRecd<Hashtable>("login_data");
                    UserMgr.i.MyUserId = loginData.GetVal<int>("user_id");
                    UserMgr.i.loginRand = loginData.GetVal<string>("login_rand");
                    UserMgr.i.continueLoginDays = loginData.GetVal<int>("continue_login_days");
                    client.httpManager.SetCookieVal("cookie_user_id", UserMgr.i.strMyUserId);
                    client.httpManager.SetCookieVal("cookie_login_rand", UserMgr.i.loginRand);
                    CallFunctions.InitFiles(UserMgr.i.MyUserId);
                    if (dto.cmd == "2")
                    {
                        // The server names the new account; it is bound only later (OnClickBind).
                        dto.ParseDto<LoginDto>().plate = loginData.GetVal<int>("plate");
                        LoadMgr.i.SaveAccount(loginData.GetVal<string>("user_name"), loginData.GetVal<string>("pwd"), false);
                    }
                    else
                    {
                        string account = json.GetSend<string>("user_name");
                        string password = json.GetSend<string>("pwd");
                        string savedAccount;
                        string savedPassword;
                        // A kept account stays as bound as it was; one the player typed is bound.
                        bool bind = !LoadMgr.i.TryGetAccount(out savedAccount, out savedPassword)
                            || savedAccount != account || LoadMgr.i.bIsHaveBind;
                        LoadMgr.i.SaveAccount(account, password, bind);
                    }
                    break;
                case "3":
                    LoadMgr.i.SaveAccount(json.GetSend<string>("user_name"), json.GetSend<string>("pwd"), true);
                    if (MainUI.i != null)
                    {
                        MainUI.i.HideBindBtn();
                    }
                    break;
            }
        }
    }
}

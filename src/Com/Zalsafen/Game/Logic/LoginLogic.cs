using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The login screen's requests: log in with an account, register a new one, bind a name and
    /// password to the account (msg "login", LoginAction) and recover a password (msg "find",
    /// FindPwdAction). Each reply reaches the dto's UI callback.
    /// </summary>
    public class LoginLogic : ABaseLogic
    {
        public void Login(LoginDto dto)
        {
            dto.msg = "login";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        public void Register(LoginDto dto)
        {
            dto.msg = "login";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        public void Bind(LoginDto dto)
        {
            dto.msg = "login";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Sets a new password for the account found by its name or plate number.
        /// </summary>
        public void FindPwdFind(FindPwdDto dto)
        {
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }
    }
}

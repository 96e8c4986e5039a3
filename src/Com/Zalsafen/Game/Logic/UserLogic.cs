using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// Requests about the player's own record (msg "user"): cmd "1" is the record itself
    /// (LoadLogic.GetUserData).
    /// </summary>
    public class UserLogic : ABaseLogic
    {
        /// <summary>
        /// Claims the online package whose time has run out; the reply carries what it gives
        /// ("money_data", "bag_data").
        /// </summary>
        public void SendOnlinePackage(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Tells the server the player went to rate the game in the market.
        /// </summary>
        public void SendStar5(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Asks for another player's record to visit their home (UserAction keeps it as
        /// UserMgr.VisitData).
        /// </summary>
        public void SendVisit(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Sets the market's trade password (UserDto.pwd).
        /// </summary>
        public void SendSetTradePwd(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "5";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Changes the trade password from UserDto.oldPwd to UserDto.pwd.
        /// </summary>
        public void SendChgTradePwd(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "6";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// A forgotten trade password: the new one (FindPwdDto.pwd) goes to the account's mail to be
        /// confirmed there (msg "find", FindPwdAction).
        /// </summary>
        public void SendFindTradePwd(FindPwdDto dto)
        {
            dto.cmd = "10";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Saves the profile's edited values (the nickname, signature, gender, birthday and
        /// address that changed).
        /// </summary>
        public void SaveInfo(UserDto dto)
        {
            dto.msg = "user";
            dto.cmd = "7";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Uploads the chosen head image (file) as the player's head at path; the callback runs
        /// once it is there.
        /// </summary>
        public void UploadHead(string path, string file, ParamDtoDelegate callback)
        {
            UserDto dto = GameTool.GetDto<UserDto>();
            dto.msg = "user";
            dto.cmd = "8";
            dto.headPath = path;
            dto.uiCallback = callback;
            GameTool.UploadFile("file_key", file, dto);
        }
    }
}

using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Requests about the player's own record (msg "user", UserLogic, UserAction): cmd 4 asks for
    /// another player's record (t_user_id), cmd 5 and 6 set and change the market's trade password
    /// (as MD5 hashes), cmd 7 saves the profile's changed values, cmd 8 names the uploaded head
    /// image; the other commands carry only msg and cmd.
    /// </summary>
    public class UserDto : BaseDto
    {
        public int tUserId;

        // The profile's values (SelfInfoUI); only the changed ones are sent.
        public ChangeAbleInput sign;
        public SexChange sexChange;
        public InputAblePair nickName;
        public InputAblePair birthday;
        public InputAblePair address;

        public string headPath;

        // The market's trade password (TradeUI): the new one, and the old one to change it.
        public string pwd;
        public string oldPwd;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "4":
                    sendDto.Add("t_user_id", tUserId);
                    break;
                case "7":
                    if (nickName != null && nickName.HasModify())
                    {
                        sendDto.Add("nick_name", CommonUtils.Base64Encode(nickName.GetNewValue()));
                    }
                    if (sign != null && sign.HasModify())
                    {
                        sendDto.Add("sign", CommonUtils.Base64Encode(sign.GetNewValue()));
                    }
                    if (sexChange != null && sexChange.HasModify())
                    {
                        sendDto.Add("user_gender", sexChange.GetNewSex());
                    }
                    if (birthday != null && birthday.HasModify())
                    {
                        sendDto.Add("birthday", birthday.GetNewValue());
                    }
                    if (address != null && address.HasModify())
                    {
                        sendDto.Add("address", CommonUtils.Base64Encode(address.GetNewValue()));
                    }
                    break;
                case "8":
                    sendDto.Add("head_path", headPath);
                    break;
                case "5":
                    sendDto.Add("trade_pwd", CommonUtils.Md5(pwd));
                    break;
                case "6":
                    sendDto.Add("old_trade_pwd", CommonUtils.Md5(oldPwd));
                    sendDto.Add("trade_pwd", CommonUtils.Md5(pwd));
                    break;
            }
            return sendDto;
        }
    }
}

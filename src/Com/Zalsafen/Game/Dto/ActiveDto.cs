/*
 * Holds four request types that each turn their fields into a JSON object for sending:
 * ActivityDto, MagicalChestDto, LoginAwardsDto and FindPwdDto. Each starts from
 * CommonTool.GenJSONObject(msg, cmd) and lets cmd pick the extra keys, and a cmd with no case adds
 * none. FindPwdDto sets its own msg in its constructor and adds the url before looking at cmd, so
 * every object it builds carries that url. The first two classes sit in the global namespace and
 * the last two in Com.Zalsafen.Game.Dto.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Tool;

public class ActivityDto : BaseDto {

    public int id;
    public string itemId = "";

    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        switch (cmd)
        {
            // Seven cmds share one payload, the activity id, and the order of these case labels
            // does not matter.
            case "2":
            case "3":
            case "4":
            case "8":
            case "5":
            case "10":
            case "11":
                sendDto.Add("id", id); break;
             // Cmd "9" adds nothing, which gives the same result as an unlisted cmd.
             case "9":
                break;
        }
        return sendDto;

    }
}

public class MagicalChestDto : BaseDto {

    public override JSONObject GetSendJSONObject()
    {
        // Only msg and cmd are sent, because the class carries no fields of its own.
        return CommonTool.GenJSONObject(msg, cmd);
    }
}

namespace Com.Zalsafen.Game.Dto
{
    public class LoginAwardsDto : BaseDto {

        public int monthRewarIdx;
        public int inviteIndex;
        public string inviteUserAccont;
        public int resignDays;
        public int nAwardsId;
        public int day;
        public string awardUserId;
        public int superAwardIndex = 0;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1": break;
                case "10":
                    sendDto.Add("mon_reward_idx", monthRewarIdx);
                    sendDto.Add("month_awards_id", nAwardsId);
                    break;
                case "3":
                    // Cmd "3" fills first_charge_pack_ids from monthRewarIdx rather than from a
                    // field of its own, so callers set monthRewarIdx for this cmd too.
                    sendDto.Add("first_charge_pack_ids", monthRewarIdx);
                    break;
                
                case "4":
                    sendDto.Add("index", inviteIndex);
                    sendDto.Add("invite_user_accont", inviteUserAccont);
                    break;
                case "5":
                    sendDto.Add("t_user_id", awardUserId);
                    break;
                case "6":
                    sendDto.Add("index", superAwardIndex);
                    break;
                case "9":
                    sendDto.Add("daily_sign_days", resignDays);
                    break;
            }
            return sendDto;
        }

    }

    public class FindPwdDto : BaseDto
    {
        public string userName;
        public string pwd;
        public string plate;
        public FindPwdDto()
        {
            // Setting msg here means callers only have to choose cmd.
            msg = "find";
        }
        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);

            // This is added for every cmd, including ones with no case below, and its value comes
            // from the loaded config.
            sendDto.Add("url", GameBridge.yxClient.yxCfgData.findPwdServer);
            switch (cmd)
            {
                case "2":  //email and password login

                    sendDto.Add("user_name", userName);
                    sendDto.Add("plate", plate);
                    sendDto.Add("pwd", pwd);
                    sendDto.Add("miei", YxPlat.GetMIEI());
                    sendDto.Add("plat", YxPlat.GetPlat());
                    break;
                case "3":  //email register

                    sendDto.Add("user_name", userName);
                    sendDto.Add("pwd", pwd);
                    sendDto.Add("miei", YxPlat.GetMIEI());
                    sendDto.Add("plat", YxPlat.GetPlat());

                    break;
                case "10":  //change pwd

                    sendDto.Add("pwd", pwd);
                    sendDto.Add("miei", YxPlat.GetMIEI());
                    sendDto.Add("plat", YxPlat.GetPlat());

                    break;

            }
            return sendDto;
        }
    }
}

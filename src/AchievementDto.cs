/*
 * Turns an achievement request into JSON: msg and cmd come from GenJSONObject, then cmd picks at
 * most one extra field.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

public class AchievementDto : BaseDto
{
    public int id = 0;
    public string strRewardAchieve = "";
    public int userId = 0; //查看对方达标时用到
    public string strUpdateAchieve = "";
    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        // Cmds other than "1", "2" and "3" add nothing, so only msg and cmd go out.
        switch (cmd)
        {
            case "1":
                sendDto.Add("t_user_id", userId);
                break;
            case "2":
                sendDto.Add("val", strUpdateAchieve); 
                break;
            case "3":
                sendDto.Add("id", id);
                break;
        }
        return sendDto;
    }
}

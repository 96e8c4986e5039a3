/*
 * Builds GiftDto requests. max_id is fetched from GiftMgr and added for every cmd before the
 * switch, then cmd adds the gift fields.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

public class GiftDto : BaseDto
{ 
    public int curMaxId;
    public int tUserId;
    public string itemId;
    public string sendWord;
    public int id;
    public ParamDtoDelegate uiLocalDataCallback;
    public string type;
    public bool needToLimitTime = true;

    public override JSONObject GetSendJSONObject()
    {

        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        // This is read at build time, so it reflects GiftMgr when GetSendJSONObject runs, not
        // curMaxId.
        sendDto.Add("max_id", Com.Zalsafen.Game.Manager.GiftMgr.i.GetMaxId());

        switch (cmd)
        {  
            case "2":
                sendDto.Add("t_user_id", tUserId);
                sendDto.Add("item_id", itemId);
                sendDto.Add("content", CommonUtils.Base64Encode(sendWord));
                // Platform parameters are appended after the gift fields, into the same object.
                Com.Zalsafen.Common.Plat.YxPlat.GetCurrentPlatform().AddPlatParam(sendDto);
                break;
            case "1":

                break;
            case "6":

                sendDto.Add("id", id);
                sendDto.Add("t_user_id", tUserId);
                sendDto.Add("content", CommonUtils.Base64Encode(sendWord));
                break;
            case "5":
            // These three cmds send only id besides max_id.
            case "4"://delete
            case "7": //mark read

                sendDto.Add("id", id);
                break;

        }
        return sendDto;
    }
}

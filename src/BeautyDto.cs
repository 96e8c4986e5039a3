/*
 * Builds the JSON for one BeautyDto request: cmd picks the fields added after msg and cmd, and
 * cmds other than "1" to "4" add none.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

public class BeautyDto : BaseDto
{
    public int requestIdx;
    public int currentId;
    public int signUpId;
    public int votedUserId;
    public int petId;
    public string clothes;
    public int maxId;
    public string itemId = "";
    public string itemIdx = "";

    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);

        switch (cmd)
        {
            case "1":
                sendDto.Add("sign_id", requestIdx);
                break;
            case "2":
                // userId is inherited from BaseDto rather than declared in this class.
                sendDto.Add("user_id", userId);
                sendDto.Add("pets_id", petId);
                sendDto.Add("clothes", clothes);
                break;
            case "3":
                sendDto.Add("t_user_id", votedUserId);
                sendDto.Add("sign_id", signUpId);
                sendDto.Add("item_id", itemId);
                // The item id and index go out as the string fields itemId and itemIdx, which
                // default to empty strings rather than null.
                sendDto.Add("idx", itemIdx);
                break;
            case "4":
                sendDto.Add("max_id", maxId);
                // Cmd "4" reuses requestIdx for sign_id, as cmd "1" does, and sends maxId
                // alongside it.
                sendDto.Add("sign_id", requestIdx);
                break;
        }
        return sendDto;
    }
}

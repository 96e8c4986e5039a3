using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Message-board requests (msg "msg_board", MsgBoradAction): cmd 1 lists the board of a user,
/// cmd 2 leaves a message on it, cmd 3 deletes a message.
/// </summary>
public class MsgBoradDto : BaseDto
{
    public int tUserId;
    public string content;
    public int id;

    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
        switch (cmd)
        {
            case "1":
                sendDto.Add("t_user_id", tUserId);
                break;
            case "2":
                sendDto.Add("t_user_id", tUserId);
                sendDto.Add("content", CommonUtils.Base64Encode(content));
                break;
            case "3":
                sendDto.Add("id", id);
                break;
        }
        return sendDto;
    }
}

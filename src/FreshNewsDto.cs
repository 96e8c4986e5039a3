/*
 * Builds FreshNewsDto requests; only cmd "1" adds fields, and other cmds send just msg and cmd.
 */
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

public class FreshNewsDto : BaseDto {

    //cmd=1:
    public int curMaxId = 0;
    public bool needToLimitTime =true;
    public string content;
    public ParamDtoDelegate uiLocalDataCallback;

    public string type;
    public override JSONObject GetSendJSONObject()
    {
        JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);

        switch (cmd)
        { 
            case "1":
                sendDto.Add("max_id", curMaxId);
                // The target user is read from UserMgr when the object is built, not stored on the
                // dto.
                sendDto.Add("t_user_id", UserMgr.i.curVisitUserId);
                break;

        }
        return sendDto;
    }
}

/*
 * Builds FrdDto requests; sendDto starts null and only cmds "1" to "6" create it, so any other cmd
 * returns null.
 */
using System;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class FrdDto : BaseDto
    {
        public int m_tUserId;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = null;
            switch (cmd)
            {

                case "1":  
                    sendDto = CommonTool.GenJSONObject(msg, cmd);
                    break;

                case "6":
                    sendDto = CommonTool.GenJSONObject(msg, cmd);
                    // Coordinates are scaled by 100000 and rounded up, so latitude 12.345678 gives
                    // 1234567.8 and then 1234568. Ceiling moves negatives toward zero, so
                    // -12.345678 gives -1234567.
                    sendDto.Add("pos_x", Math.Ceiling(Global.i.locationInfo.latitude * 100000));
                    sendDto.Add("pos_y", Math.Ceiling(Global.i.locationInfo.longitude * 100000));
                    break;
                case "2":
                case "3":
                case "4":
                case "5":
                    // Passes t_user_id as a key/value pair straight to GenJSONObject.
                    sendDto = CommonTool.GenJSONObject(msg, cmd, "t_user_id", m_tUserId);
                    break;
            }
            return sendDto;
        }

    }

}

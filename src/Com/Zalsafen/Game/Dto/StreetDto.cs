using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Requests of the street (msg "street", StreetMgr): the homes along the street around a plate
    /// (cmd "1"; the reply's "street_data" holds a player record for each plate).
    /// </summary>
    public class StreetDto : BaseDto
    {
        public int plate;

        public override JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd,
                "plate", plate);
        }
    }
}

using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Requests of the park (msg "park", ParkLogic): using an interaction prop (itemId) of a player
    /// (userId) on a player (tUserId).
    /// </summary>
    public class ParkDto : BaseDto
    {
        public int userId;
        public int tUserId;
        public int itemId;

        public override JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd,
                "user_id", userId,
                "t_user_id", tUserId,
                "item_id", itemId);
        }
    }
}

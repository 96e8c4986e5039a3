namespace Com.Zalsafen.Common.Dto.Impl
{
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Common.Tool;

    /// <summary>
    /// The handshake request: the platform, the game id, and the device id.
    /// </summary>
    public class HandShakeDto : BaseDto
    {
        public override JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd,
                "plat", YxPlat.GetPlat(),
                "game_id", YxPlat.GameId,
                "miei", YxPlat.GetMIEI());
        }
    }
}

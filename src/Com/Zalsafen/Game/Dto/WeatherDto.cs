using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Weather requests (msg "weather"): cmd "1" asks for the place id (woeid) of a position.
    /// </summary>
    public class WeatherDto : BaseDto
    {
        public float latitude;
        public float longitude;

        public override JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd, "lat", latitude, "lng", longitude);
        }
    }
}

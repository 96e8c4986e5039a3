using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The weather where the player is: asked for once the device reports a position
    /// (Global.LastLocationCall).
    /// </summary>
    public class WeatherMgr
    {
        private static WeatherMgr _i;

        public static WeatherMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new WeatherMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// Asks the server for the place id (woeid) of the position.
        /// </summary>
        public void RequestWoeid(float latitude, float longitude)
        {
            WeatherDto dto = GameBridge.dtoMgr.GetDto<WeatherDto>();
            dto.msg = "weather";
            dto.cmd = "1";
            dto.latitude = latitude;
            dto.longitude = longitude;
            GameBridge.yxClient.SendHTTP(dto);
        }
    }
}

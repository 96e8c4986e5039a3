using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// The minute ping (CallFunctions.PingPongData): one shared dto, sent again each minute; it
    /// carries the friend ids whose online state is wanted, empty on most pings.
    /// </summary>
    public class PingPongDto : BaseDto
    {
        /// <summary>
        /// Comma-separated friend user ids, e.g. "5,8,9".
        /// </summary>
        public string frdUserId = string.Empty;

        /// <summary>
        /// How many pings this dto has sent.
        /// </summary>
        public int pingPongCnt = 0;

        public PingPongDto()
        {
        }

        public PingPongDto(string msg, string cmd)
        {
            this.msg = msg;
            this.cmd = cmd;
        }

        public override JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd, "frd_user_id", frdUserId);
        }
    }
}

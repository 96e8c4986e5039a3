/*
 * Serializes CharmDto requests; cmd selects the payload, and unlisted cmds send only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class CharmDto : BaseDto
    {
        public int rankIdx;
        public int userScore;
        public int petId;
        public string clothes;
        public int rankId;
        public int maxId;

        public override JSONObject GetSendJSONObject()
        {
            //sendDto 服务器接受数据过程
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);

            switch (cmd)
            {
                //取魅力榜约战角色列表
                case "1":
                    sendDto.Add("max_id", maxId);
                    // userId is inherited from BaseDto, and cmds "1" and "2" both send it as
                    // user_id.
                    sendDto.Add("user_id", userId);
                    // rankId goes out under the key request_id.
                    sendDto.Add("request_id", rankId);
                    break;
                //报名
                case "2":
                    sendDto.Add("user_id", userId);
                    // Key names differ from field names here: userScore becomes max_score, and
                    // clothes is sent unencoded.
                    sendDto.Add("max_score", userScore);
                    sendDto.Add("pets_id", petId);
                    sendDto.Add("clothes", clothes);
                    break;
                //投票
                case "3":
                    // Only the rank index is sent for cmd "3".
                    sendDto.Add("rank_idx", rankIdx);
                    break;
            }
            return sendDto;
        }
    }
}

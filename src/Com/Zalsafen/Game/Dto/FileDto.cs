/*
 * Builds FileDto requests by adding msg and cmd directly, then user_id and file_path for cmds "1"
 * to "4", plus an extra key for "3" and "4". Other cmds send only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class FileDto : BaseDto
    {
        public string file;
        public object paramObj;
        public int familyId; //家族ID

        public override JSONObject GetSendJSONObject()
        {
            JSONObject gameUserMsg = new JSONObject();
            //增加常有的字段 msg　cmd
            gameUserMsg.Add("msg", msg);
            gameUserMsg.Add("cmd", cmd);

            switch (cmd)
            {
                // Cmds "1" and "2" send the same fields and differ only in cmd.
                case "1":
                    gameUserMsg.Add("user_id", userId);
                    gameUserMsg.Add("file_path", file);
                    break;
                case "2":
                    gameUserMsg.Add("user_id", userId);
                    gameUserMsg.Add("file_path", file);
                    break;
                case "3":
                    gameUserMsg.Add("user_id", userId);
                    gameUserMsg.Add("file_path", file);
                    // paramObj must hold a BagItem for cmd "3": the cast throws otherwise, and a
                    // null paramObj fails on .key.
                    gameUserMsg.Add("paint_key", ((BagItem)paramObj).key);
                    break;
                case "4":
                    gameUserMsg.Add("user_id", userId);
                    gameUserMsg.Add("file_path", file);
                    gameUserMsg.Add("id", familyId);
                    break;
            }
            return gameUserMsg;
        }
    }
}

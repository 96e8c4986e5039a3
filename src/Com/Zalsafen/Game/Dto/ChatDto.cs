/*
 * Builds chat messages as JSON by adding msg and cmd directly rather than through GenJSONObject.
 * It then adds the fields for a face (cmd "2"), text (cmd "1") or record chunk (cmd "3"). Other
 * cmds send only msg and cmd.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class ChatDto : BaseDto
    {
        public int faceId;
        public string txt;
        public float[] data;
        public float[] curSendData = null;
        public int dataTotalLen;
        public int totalSendCount;
        public int dataIndex;
        public int recordId;
        public List<float[]> recordList;
        public float recordClipLen;
        public int speexCompressedLength;
        public int cnt;
        public string file;

        /// <summary>
        /// Joins the floats with '_', so {0.5, -1, 2} gives "0.5_-1_2", and null or empty input
        /// gives "". Each float uses the current culture's string conversion, so the decimal mark
        /// depends on the device's culture.
        /// </summary>
        private string GetClipDataString(float[] data)
        {
            string result = "";
            if (data == null || data.Length == 0)
            {
                return result;
            }
            result += data[0];
            for (int i = 1; i < data.Length; i++)
            {
                result += "_" + data[i];
            }
            return result;
        }

        //取得可以发的对像
        public override JSONObject GetSendJSONObject()
        {
            JSONObject gameUserMsg = new JSONObject();
            //增加常有的字段 msg　cmd
            gameUserMsg.Add("msg", msg);
            gameUserMsg.Add("cmd", cmd);
            switch (cmd)
            {
                case "2":
                    gameUserMsg.Add("face_id", faceId);
                    gameUserMsg.Add("user_id", userId);
                    break;
                case "1":
                    // Text goes out as is, unlike the text fields in other DTOs here that are
                    // Base64-encoded.
                    gameUserMsg.Add("chat_content", txt);
                    gameUserMsg.Add("user_id", userId);
                    break;
                case "3":
                    gameUserMsg.Add("user_id", userId);
                    gameUserMsg.Add("record_id", recordId);
                    // dataTotalLen and speexCompressedLength go out under the similar keys
                    // record_data_len and record_data_length; they are separate fields.
                    gameUserMsg.Add("record_data_len", dataTotalLen);
                    gameUserMsg.Add("record_send_count", totalSendCount);
                    gameUserMsg.Add("record_data_idx", dataIndex);
                    gameUserMsg.Add("record_clip_duration", recordClipLen);
                    gameUserMsg.Add("record_cnt", cnt);
                    gameUserMsg.Add("record_data_length", speexCompressedLength);
                    gameUserMsg.Add("record_file", file);
                    break;
            }
            return gameUserMsg;
        }
    }
}

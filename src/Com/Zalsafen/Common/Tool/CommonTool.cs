/*
 * Helpers that build request JSON objects: each object gets "msg" and "cmd" entries, followed by
 * key/value pairs taken two at a time from the params list.
 */
using UnityEngine;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Dto.Impl;

namespace Com.Zalsafen.Common.Tool
{
    public class CommonTool
    {
        public CommonTool()
        {
        }

        public static JSONObject AppendJSONObject(JSONObject json, string msg, string cmd, params object[] param)
        {
            if (json == null)
            {
                json = new JSONObject();
            }

            json.Add("msg", msg);
            json.Add("cmd", cmd);

            // param must have an even length, because a trailing key with no value makes param[i +
            // 1] throw. E.g. ("pay", "7", "req_type", "3") gives msg pay, cmd 7 and req_type 3.
            for (int i = 0; i < param.Length; i += 2)
            {
                json.Add(param[i], param[i + 1]);
            }

            return json;
        }

        public static JSONObject GenJSONObject(string msg, string cmd, params object[] param)
        {
            return AppendJSONObject(null, msg, cmd, param);
        }
    }
}    

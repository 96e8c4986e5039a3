namespace Com.Zalsafen.Common.Dto
{
    using Com.Zalsafen.Common.Enum;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;

    /// <summary>
    /// One request and its reply: msg and cmd pick the server handler, resposeJSON holds what was
    /// sent (send part) and what came back (received part).
    /// </summary>
    public class BaseDto
    {
        public string msg;
        public string cmd;
        public YxClient client;
        public JSONObject resposeJSON;
        public object[] param;
        public int userId;

        /// <summary>
        /// Run with this dto once its reply has been handled: the network callback first, then the
        /// UI callback with uiCallbackParam.
        /// </summary>
        public ParamDtoDelegate netResponseCallback;
        public ParamDtoDelegate uiCallback;
        public object uiCallbackParam;

        /// <summary>
        /// The event this dto was last dispatched with.
        /// </summary>
        public YxEventType exeEvt;

        public BaseDto()
        {
        }

        /// <summary>
        /// The request to send: msg and cmd; subclasses add their fields.
        /// </summary>
        public virtual JSONObject GetSendJSONObject()
        {
            return CommonTool.GenJSONObject(msg, cmd);
        }

        /// <summary>
        /// ret_val "0" is success, any other ret_val is a failure; a reply without ret_val (one
        /// the client made itself when the server could not be reached) is neither.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return retVal == "0";
            }
        }

        public bool IsFail
        {
            get
            {
                string val = retVal;
                return val != null && val != "0";
            }
        }

        private string retVal
        {
            get
            {
                if (resposeJSON == null || !resposeJSON.RecdHasKey("ret_val"))
                {
                    return null;
                }
                return resposeJSON.GetRecd<string>("ret_val");
            }
        }

        /// <summary>
        /// The reply's ret_type, 0 when there is none.
        /// </summary>
        public int retType
        {
            get
            {
                if (resposeJSON == null)
                {
                    return 0;
                }
                return resposeJSON.GetRecd<int>("ret_type", 0);
            }
        }

        public T GetSend<T>(string key)
        {
            if (resposeJSON == null)
            {
                return default(T);
            }
            return resposeJSON.GetSend<T>(key);
        }

        public T GetRecd<T>(string key)
        {
            if (resposeJSON == null)
            {
                return default(T);
            }
            return resposeJSON.GetRecd<T>(key);
        }

        /// <summary>
        /// This dto as a T: itself when it already is one, otherwise a new T carrying its msg,
        /// cmd, client, reply and callbacks.
        /// </summary>
        public T ParseDto<T>() where T : BaseDto, new()
        {
            T dto = this as T;
            if (dto != null)
            {
                return dto;
            }
            dto = new T();
            dto.msg = msg;
            dto.cmd = cmd;
            dto.client = client;
            dto.resposeJSON = resposeJSON;
            dto.param = param;
            dto.netResponseCallback = netResponseCallback;
            dto.uiCallback = uiCallback;
            dto.uiCallbackParam = uiCallbackParam;
            dto.exeEvt = exeEvt;
            return dto;
        }

        public void ExecuteUICallback()
        {
            if (uiCallback != null)
            {
                uiCallback(this);
            }
        }

        public void ExecuteNetResponseCallback()
        {
            if (netResponseCallback != null)
            {
                netResponseCallback(this);
            }
        }
    }
}

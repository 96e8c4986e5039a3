namespace Com.Zalsafen.Common.Action
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Enum;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;

    /// <summary>
    /// Base of the actions: DoProcess sorts a reply into success (ret_val "0"), failure (any
    /// other ret_val) or native (no ret_val: the client's own reply to a request that could not be
    /// sent), then runs the dto's callbacks and the manager's doProcessEnd.
    /// </summary>
    public abstract class AbstractBaseAction : BaseAction
    {
        public override void DoProcess(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            // A server that is stopped says so in any reply.
            if (json != null && json.RecdHasKey("stop_server_msg"))
            {
                client.DispatchEvent(YxEventType.STOPSERVER, json);
                return;
            }

            if (dto.IsSuccess)
            {
                DoSuccess(dto);
            }
            else if (dto.IsFail)
            {
                DoFail(dto);
            }
            else
            {
                DoNative(dto);
            }

            if (client.isThreadSafeMode)
            {
                ExecuteCallback(dto);
            }
            else
            {
                client.DispatchToMainThread(ExecuteCallback, dto);
            }
        }

        private void ExecuteCallback(BaseDto dto)
        {
            dto.ExecuteNetResponseCallback();
            dto.ExecuteUICallback();
            if (actionMgr.doProcessEnd != null)
            {
                actionMgr.doProcessEnd(dto);
            }
        }

        public virtual void DoSuccess(BaseDto dto)
        {
            DebugTool.Log("[", GetType().Name, ".DoSuccess] msg : ", dto.msg, ", cmd : ", dto.cmd);
        }

        public virtual void DoFail(BaseDto dto)
        {
            DebugTool.Log("[", GetType().Name, ".DoFail] msg : ", dto.msg, ", cmd : ", dto.cmd);
        }

        public virtual void DoNative(BaseDto dto)
        {
            DebugTool.Log("[", GetType().Name, ".DoNative] msg : ", dto.msg, ", cmd : ", dto.cmd);
        }
    }
}

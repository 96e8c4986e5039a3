/*
 * Base for logic classes. A LogicMgr is handed in through SetLogicMgr, and the protected
 * properties reach the client and its DtoMgr through it. The two send helpers pass a dto to the
 * client's HTTP or socket sender. SetLogicMgr must run before any of them, since each one
 * dereferences the stored manager.
 */
namespace Com.Zalsafen.Common.Logic
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Manager;

    public abstract class ABaseLogic : IBaseLogic
    {
        private LogicMgr _logicMgr;

        protected ABaseLogic()
        {
        }

        public void SetLogicMgr(LogicMgr logicMgr)
        {
            this._logicMgr = logicMgr;
        }

        protected LogicMgr logicMgr
        {
            get
            {
                return this._logicMgr;
            }
        }

        protected DtoMgr dtoMgr
        {
            get
            {
                return this.client.dtoMgr;
            }
        }

        protected YxClient client
        {
            get
            {
                return this._logicMgr.client;
            }
        }

        protected void SendHTTPRequest(BaseDto dto)
        {
            this.logicMgr.client.SendHTTP(dto);
        }

        protected void SendSocketRequest(BaseDto dto)
        {
            this.logicMgr.client.SendSocket(dto);
        }
    }
}

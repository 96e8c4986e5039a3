namespace Com.Zalsafen.Common.Action
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Manager;

    /// <summary>
    /// Handles the replies of one msg; ActionMgr makes it and hands it the manager.
    /// </summary>
    public abstract class BaseAction
    {
        private ActionMgr _actionMgr;

        public void SetActionMgr(ActionMgr actionMgr)
        {
            this._actionMgr = actionMgr;
        }

        protected ActionMgr actionMgr
        {
            get
            {
                return this._actionMgr;
            }
        }

        protected YxClient client
        {
            get
            {
                return this._actionMgr.client;
            }
        }

        public abstract void DoProcess(BaseDto dto);
    }
}

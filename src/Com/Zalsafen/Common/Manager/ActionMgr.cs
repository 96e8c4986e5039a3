/*
 * Maps each msg to an action type and creates one instance per msg the first time GetAction asks
 * for it. That instance is handed this manager and reused for every later request with the same
 * msg. Both dictionaries are guarded by the single actionDict lock.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.Tool;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The action registered for each msg: made on first use and kept.
    /// </summary>
    public class ActionMgr
    {
        private YxClient _client;
        private Dictionary<string, Type> actionTypeDict = new Dictionary<string, Type>();
        private Dictionary<string, BaseAction> actionDict = new Dictionary<string, BaseAction>();

        /// <summary>
        /// Runs after every processed reply, once the action and the dto's callbacks are done.
        /// </summary>
        public ParamDtoDelegate doProcessEnd;

        public ActionMgr(YxClient client)
        {
            this._client = client;
        }

        public void AddAction(string msg, Type type)
        {
            lock (actionDict)
            {
                actionTypeDict[msg] = type;
                // Drops any cached instance, so the next GetAction builds one of the newly
                // registered type.
                actionDict.Remove(msg);
            }
        }

        public BaseAction GetAction(string msg)
        {
            if (msg == null)
            {
                // A null msg returns null, because Dictionary lookups throw on a null key.
                return null;
            }
            lock (actionDict)
            {
                BaseAction action;
                if (actionDict.TryGetValue(msg, out action))
                {
                    return action;
                }
                Type type;
                if (!actionTypeDict.TryGetValue(msg, out type))
                {
                    return null;
                }
                // The type needs a public parameterless constructor and must derive from
                // BaseAction. Otherwise creation or the cast throws, and nothing is cached for
                // that msg.
                action = (BaseAction)Activator.CreateInstance(type);
                action.SetActionMgr(this);
                actionDict[msg] = action;
                return action;
            }
        }

        public YxClient client
        {
            get
            {
                return this._client;
            }
        }
    }
}

/*
 * Creates each logic type on first request and hands it back afterwards, so every caller shares
 * one instance per type, each linked back to this manager and its client.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.Logic;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Makes each logic class once, hands it this manager and keeps it.
    /// </summary>
    public class LogicMgr
    {
        private YxClient _client;
        private Dictionary<Type, IBaseLogic> logicDict = new Dictionary<Type, IBaseLogic>();

        public LogicMgr(YxClient client)
        {
            this._client = client;
        }

        public T GetLogic<T>() where T : IBaseLogic
        {
            Type type = typeof(T);
            IBaseLogic logic;
            // The lock keeps two threads asking for the same type at once from creating two
            // instances.
            lock (logicDict)
            {
                if (!logicDict.TryGetValue(type, out logic))
                {
                    // Activator.CreateInstance needs the type to have a public parameterless
                    // constructor.
                    logic = (IBaseLogic)Activator.CreateInstance(type);
                    // The manager is given before the instance is stored, so no caller gets a
                    // logic without it.
                    logic.SetLogicMgr(this);
                    logicDict[type] = logic;
                }
            }
            return (T)logic;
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

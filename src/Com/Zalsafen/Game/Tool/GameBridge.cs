/*
 * Static access point to one shared YxClient that other code assigns; logicMgr, dtoMgr and
 * actionMgr read through it and throw a NullReferenceException until it is set.
 */
using Com.Zalsafen.Common.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Action;

namespace Com.Zalsafen.Game.Tool
{
    public class GameBridge
    {
        private static Common.YxClient _yxClient;

        public static Common.YxClient yxClient
        {
            get {return _yxClient;}
            set { _yxClient = value;}
        }

        public static LogicMgr logicMgr
        {
            get { return yxClient.logicMgr; }
        }

        public static DtoMgr dtoMgr
        {
            get { return yxClient.dtoMgr; }
        }

        public static ActionMgr actionMgr
        {
            get { return yxClient.actionMgr; }
        }
    }
}

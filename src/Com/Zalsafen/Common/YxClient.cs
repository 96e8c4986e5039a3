namespace Com.Zalsafen.Common
{
    using Com.Zalsafen.Common.Action.Impl;
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Enum;
    using Com.Zalsafen.Common.Event;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Logic;
    using Com.Zalsafen.Common.Logic.Impl;
    using Com.Zalsafen.Common.Manager;
    using Com.Zalsafen.Common.Net;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Common.Tool;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// The game's client: its managers, its settings and the send paths (HTTP and socket). Global
    /// makes it, hands it the settings in Init and calls FixedUpdate every 0.1 s.
    /// </summary>
    public class YxClient
    {
        public LogicMgr logicMgr;
        public DtoMgr dtoMgr;
        public ActionMgr actionMgr;
        public EventManager eventManager;
        public HTTPClientManager httpManager;
        public SocketClientManager socketManager;
        public RootMgr rootMgr;
        public YxCfgData yxCfgData;

        /// <summary>
        /// The component that runs the client's coroutines (the one on yxCfgData.global).
        /// </summary>
        public MonoBehaviour unityClient;

        public bool releaseMode;

        /// <summary>
        /// Replies are parsed and their actions run on the main thread, in FixedUpdate. When false
        /// each reply is parsed on a thread of its own and the dto's callbacks are sent to the main
        /// thread.
        /// </summary>
        public bool isThreadSafeMode = true;

        public string imgFolder;
        public string imgFamilyFolder;
        public string fileFolder;

        public YxClient(bool releaseMode)
        {
            this.releaseMode = releaseMode;
            logicMgr = new LogicMgr(this);
            dtoMgr = new DtoMgr(this);
            actionMgr = new ActionMgr(this);
            eventManager = new EventManager();
            rootMgr = new RootMgr();
            httpManager = new HTTPClientManager(this);
            socketManager = new SocketClientManager(this);
        }

        /// <summary>
        /// The player has entered the game (set once logged in).
        /// </summary>
        public bool IsEnterGame { get; set; }

        /// <summary>
        /// The account has logged in elsewhere; HTTP requests are no longer sent.
        /// </summary>
        public bool IsMultiLogin { get; set; }

        public void Init(YxCfgData yxCfgData)
        {
            this.yxCfgData = yxCfgData;
            if (yxCfgData.global != null)
            {
                unityClient = yxCfgData.global.GetComponent<MonoBehaviour>();
            }
            YxPlat.yxClient = this;

            actionMgr.AddAction("handshake", typeof(HandShakeAction));
            actionMgr.AddAction("pay", typeof(PayAction));
            actionMgr.AddAction("socket_event", typeof(SmartEventAction));
            AddEventListener(YxEventType.NET_ENABLE, NetEnable);

            YxPlat.Init();
        }

        /// <summary>
        /// A request that could not be sent ends here: its action handles it as a reply that did
        /// not come from the server (DoNative).
        /// </summary>
        private void NetEnable(object param)
        {
            JSONObject json = param as JSONObject;
            if (json == null)
            {
                return;
            }
            BaseDto dto = eventManager.GetDto(json.GetSend<long>("req_id"));
            if (dto == null)
            {
                return;
            }
            eventManager.RemoveEventListener(dto);
            dto.resposeJSON = json;
            BaseAction action = actionMgr.GetAction(json.GetSend<string>("msg"));
            if (action != null)
            {
                action.DoProcess(dto);
            }
        }

        public T GetDto<T>() where T : BaseDto
        {
            return dtoMgr.GetDto<T>();
        }

        public T GetLogic<T>() where T : IBaseLogic
        {
            return logicMgr.GetLogic<T>();
        }

        public void HandShake(BaseDto dto)
        {
            logicMgr.GetLogic<HandShakeLogic>().HandShake(dto);
        }

        /// <summary>
        /// Sends the dto's request (GetSendJSONObject) over HTTP; the reply comes back to the
        /// action of its msg and then to the dto's callbacks. A dto with nothing to send is dropped.
        /// </summary>
        public void SendHTTP(BaseDto dto)
        {
            JSONObject json = dto.GetSendJSONObject();
            if (json == null)
            {
                DebugTool.LogWarning("[YxClient.SendHTTP] nothing to send, msg : ", dto.msg, ", cmd : ", dto.cmd);
                return;
            }
            dto.resposeJSON = json;
            eventManager.AddEventListener(dto, json);
            httpManager.SendMsg(json);
        }

        public void SendSocket(BaseDto dto)
        {
            JSONObject json = dto.GetSendJSONObject();
            if (json == null)
            {
                DebugTool.LogWarning("[YxClient.SendSocket] nothing to send, msg : ", dto.msg, ", cmd : ", dto.cmd);
                return;
            }
            dto.resposeJSON = json;
            eventManager.AddEventListener(dto, json);
            socketManager.SendMsg(dto);
        }

        public void AddEventListener(YxEventType type, CallFunc listener)
        {
            eventManager.AddEventListener(type, listener);
        }

        public void DispatchEvent(YxEventType type, object param)
        {
            eventManager.DispatchEvent(type, param);
        }

        public void DispatchToMainThread(CallFunc callFunc, object param)
        {
            eventManager.DispatchToMainThread(callFunc, param);
        }

        public void DispatchToMainThread(ParamDtoDelegate callFunc, BaseDto dto)
        {
            eventManager.DispatchToMainThread(callFunc, dto);
        }

        public void DispatchToMainThread(VoidIntDelegate callFunc, int param)
        {
            eventManager.DispatchToMainThread(callFunc, param);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return unityClient.StartCoroutine(routine);
        }

        /// <summary>
        /// The HTTP queue, the socket events, then the callbacks queued for the main thread.
        /// </summary>
        public void FixedUpdate()
        {
            httpManager.FixedUpdate();
            socketManager.FixedUpdate();
            eventManager.FixedUpdate();
        }
    }
}

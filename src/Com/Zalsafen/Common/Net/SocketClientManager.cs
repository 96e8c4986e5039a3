/*
 * Wraps a SmartFox client. It creates the connection on first use, turns SmartFox events into the
 * app's actions, and sends extension requests built from JSONObject data. The smartFox getter
 * calls Start on first access, which registers the handlers and starts a 30 s ping_pong timer.
 * FixedUpdate must call ProcessEvents, or queued SmartFox events never reach the handlers.
 * Connection, login and room events become a JSONObject with msg and ret_val ("0" success, "1"
 * failure) for the "socket_event" action. Extension replies are matched to a waiting DTO by req_id
 * and checked by DoPreProcess, then handled by the action named after the command.
 */
using System;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;
using System.Threading;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using UnityEngine;
using Com.Zalsafen.Common.JSON;
using Sfs2X.Requests;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto;
using System.Timers;


namespace Com.Zalsafen.Common.Net
{
	public class SocketClientManager
	{
		/// <summary>
		/// name, 房间扩展名
		/// </summary>
		public 	static	readonly	string extName = "novice1";
		public 	static	readonly	string extClass = "com.yx.sfs.game.texas.TexasExtension";
		public	SocketClientManager(YxClient client)
		{
			this.client = client;
		}

		private SmartFox _smartFox = null;
		private ISFSObject pingPongParam;
		private System.Timers.Timer pingPongTimer;
		YxClient client;
		/// <summary>
		/// Reading this property builds the client when none exists, so callers such as IsConnected
		/// or DisConnect create it as a side effect.
		/// </summary>
		public SmartFox smartFox {
			get {
				if ( _smartFox == null ) {
					Start();
				}
				return _smartFox;
			}
		}

		string serverName = "192.168.1.105";
		int serverPort = 9933;

		string statusMessage = string.Empty;
		bool isDebug = true;
		
		/// <summary>
		/// Builds a new SmartFox client whose debug mode follows the build type, and sends all four
		/// log levels to OnDebugMessage. A second call replaces the client and the timer, and
		/// listeners added earlier through AddEventListener stay on the old client.
		/// </summary>
		private void Start()
		{
			isDebug = DebugTool.isDebugBuild;
			
			this._smartFox = new SmartFox(this.isDebug);
			
			this._smartFox.AddEventListener(SFSEvent.CONNECTION, new EventListenerDelegate(this.OnConnection));
			this._smartFox.AddEventListener(SFSEvent.CONNECTION_RETRY, new EventListenerDelegate(this.OnConnectionRetry));
			this._smartFox.AddEventListener(SFSEvent.LOGIN, new EventListenerDelegate(this.OnLogin));
			this._smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, new EventListenerDelegate(this.OnLoginErr));
			this._smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, new EventListenerDelegate(this.OnConnectionLost));
			this._smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, new EventListenerDelegate(this.OnExtensionResponse));
			this._smartFox.AddEventListener(SFSEvent.ROOM_JOIN, new EventListenerDelegate(this.OnUserJoinRoom));
			this._smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, new EventListenerDelegate(this.OnUserJoinRoomErr));
			this._smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, new EventListenerDelegate(this.OnUserExitRoom));
			this._smartFox.AddEventListener(SFSEvent.SOCKET_ERROR, new EventListenerDelegate(this.OnSocketErr));
			
			this._smartFox.AddLogListener(LogLevel.DEBUG, new EventListenerDelegate(this.OnDebugMessage));
			this._smartFox.AddLogListener(LogLevel.INFO, new EventListenerDelegate(this.OnDebugMessage));
			this._smartFox.AddLogListener(LogLevel.WARN, new EventListenerDelegate(this.OnDebugMessage));
			this._smartFox.AddLogListener(LogLevel.ERROR, new EventListenerDelegate(this.OnDebugMessage));

			// One-byte payload reused by every ping.
			pingPongParam = new SFSObject ();
			pingPongParam.PutByte ("p", 1);

			// A new 30 s repeating timer is created on every Start call, in place of the last one;
			// it fires on a thread-pool thread, not Unity's main thread.
			if ( pingPongTimer != null ) {
				pingPongTimer.Dispose();
			}
			System.Timers.Timer t = new System.Timers.Timer ();
			pingPongTimer = t;
			t.Interval = 30000;
			t.Elapsed +=  new System.Timers.ElapsedEventHandler( HandlePingPongTimerElapsed );
			t.Enabled = true;
			t.AutoReset = true;    //设置是执行一次（false）还是一直执行(true)； 
			t.Start();  //是否执行System.Timers.Timer.Elapsed事件；

			statusMessage = "Not connected";
		
		}

		/// <summary>
		/// Runs on the timer thread and sends a ping only while connected and logged in, that is,
		/// while MySelf is set.
		/// </summary>
		void HandlePingPongTimerElapsed (object sender, ElapsedEventArgs e)
		{

			if ( smartFox == null || smartFox.IsConnected == false || smartFox.MySelf == null ) {
				return;
			}
			
			smartFox.Send( new ExtensionRequest("ping_pong", pingPongParam ));
		}

		public void AddEventListener( string eventType , EventListenerDelegate listener )
		{
			smartFox.AddEventListener(eventType, listener);
		}

		/// <summary>
		/// Does nothing until the client exists, so it never forces creation.
		/// </summary>
		public void FixedUpdate()
		{
			if ( _smartFox == null ) {
				return ;
			}
			smartFox.ProcessEvents();
		}

		public void OnApplicationQuit()
		{
			DisConnect();
		}

		/// <summary>
		/// After an exception the client is rebuilt with Start and the connect is tried once more;
		/// a second exception goes to the caller.
		/// </summary>
		private void Connect()
		{
			try {
				smartFox.Connect(serverName, serverPort);
			} catch (Exception e) {
			
				DebugTool.LogError( e.Message );
				Start();
				smartFox.Connect(serverName, serverPort);
			}
		}
		
		/// <summary>
		/// Stores the target for later reconnects and clears isManual, so a later disconnect is not
		/// taken as user-requested.
		/// </summary>
		public void Connect( string serverName , int serverPort )
		{
			this.serverName = serverName;
			this.serverPort = serverPort;
			Connect();
			isManual = false;
		}
		
		public bool isManual;
		/// <summary>
		/// Acts only on a live connection, and only then sets isManual.
		/// </summary>
		public void DisConnect()
		{
			if ( smartFox.IsConnected ) {
				smartFox.Disconnect();
				isManual = true;
			}
		}
		
		/// <summary>
		/// The "success" parameter picks ret_val, and cmd CMD_CONNECT tells listeners this is a
		/// connect result rather than a lost connection.
		/// </summary>
		private void OnConnection(BaseEvent evt)
		{
			bool success = (bool)evt.Params[ "success" ];
			string retVal;
			if ( success )
			{
				statusMessage = "Connection succesful!";
				retVal = "0";
			}
			else
			{
				statusMessage = "Can't connect to server!";
				retVal = "1";
			}

			SocketMsgRet ( evt , "connect" , retVal , "cmd" , ConnectConst.CMD_CONNECT );
		}
		
		private void OnConnectionLost(BaseEvent evt)
		{
			
			statusMessage = "Connection was lost, Reason: " + (string)evt.Params[ "reason"];
			
			SocketMsgRet ( evt , "connect" , "1" , "cmd" , ConnectConst.CMD_LOST_CONNECT );
		}
		
		private void OnConnectionRetry(BaseEvent evt)
		{
		}
		
		/// <summary>
		/// The event parameters become both RecdData and SendData of one JSONObject, with msg and
		/// ret_val written over them. Extra params come as key/value pairs, so their count must be
		/// even; ("cmd", CMD_CONNECT) adds cmd, which is copied to dto.cmd. The original event
		/// travels in dto.param, and nothing happens if no socket_event action is registered.
		/// </summary>
		private void SocketMsgRet ( BaseEvent evt , string retMsg, string retVal , params string[] param )
		{
			JSONObject json = new JSONObject ();

			json.RecdData = evt.Params as System.Collections.Hashtable;
			json.RecdData ["msg"] = retMsg;
			json.RecdData ["ret_val"] = retVal;
			
			if ( param != null && param.Length > 0 ) {
				
				for ( int i = 0 ; i < param.Length ; i += 2 ) {
					json.AddRecv( param[i] , param[i+1] );
				}
			}

			json.SendData = json.RecdData;

			BaseAction action =	client.actionMgr.GetAction( "socket_event" );

			BaseDto dto = new BaseDto();
			dto.msg = retMsg;

			dto.cmd = json.GetRecd<string>("cmd");
			
			dto.resposeJSON = json;
			dto.param = new object[]{ evt };
			
			if ( action != null ) {
				action.DoProcess(dto);
			}
		}
		
		public void OnPingPong(BaseEvent evt)
		{
			int lagValue = (int)evt.Params["lagValue"];
		}
		
		/// <summary>
		/// Uses _smartFox directly, so the client must already exist.
		/// </summary>
		public void StartPingPong( int seconds , int queue )
		{
			_smartFox.EnableLagMonitor(true, seconds, queue);
		}
		
		
		/// <summary>
		/// Extra params are read in key/value pairs and stored as UTF strings through ToString, so
		/// their count must be even.
		/// </summary>
		public void Login (string userName, string pwd, string zone,params object[] param)
		{
			ISFSObject loginParam = new SFSObject ();

			for ( int i = 0 ; i < param.Length ; i += 2 ) {

				loginParam.PutUtfString( param[i].ToString() , param[i+1].ToString () );
			}

			IRequest request = new LoginRequest(userName, pwd , zone , loginParam );
			smartFox.Send(request);
		}
		

		private void OnLogin( BaseEvent evt )
		{
			SocketMsgRet ( evt , "login" , "0" );
		}
		
	
		private void OnLoginErr( BaseEvent evt )
		{
			SocketMsgRet ( evt , "login" , "1"  );
		}
			
		
		private void OnDebugMessage(BaseEvent evt)
		{
			string str = (string)evt.Params["message"];
		}

		private void OnUserJoinRoom( BaseEvent evt )
		{
			SocketMsgRet ( evt , "join_room" , "0" );
		}

		private void OnUserJoinRoomErr( BaseEvent evt )
		{
			SocketMsgRet ( evt , "join_room" , "1" );
		}

		private void OnUserExitRoom( BaseEvent evt )
		{
			SocketMsgRet ( evt , "exit_room" , "0" );
		}

		private void OnSocketErr( BaseEvent evt )
		{
			SocketMsgRet ( evt , "socket_msg" , "1" );
		}


		/// <summary>
		/// Handles the same error codes as the HTTP manager except 502 and 504. A missing ret_val
		/// matches no case and returns false, and a true result makes OnExtensionResponse
		/// disconnect.
		/// </summary>
		public bool DoPreProcess( JSONObject json )
		{

			string retVal = json.GetRecd<string>( "ret_val" );
			
			switch( retVal )
			{
				//处理登录异常
				case "10000" :
					client.DispatchEvent ( YxEventType.COLLAPSE , json );	
					return true;
				
				case "404" :
				case "99" :
					
					client.DispatchEvent ( YxEventType.NO_ROOM_INFO , json );
					return true;
				
				
				//您的帐号在其它设备上登录，您已被迫下线！
				case "98" :
					client.DispatchEvent ( YxEventType.OTHER_DEVICE_LOGIN , json );
					return true;
				case "97" :
					client.DispatchEvent ( YxEventType.OFFLINE , json );	
					return true;

			}
			
			return false;
		}

		/// <summary>
		/// Runs the action on the caller's thread in thread-safe mode; otherwise each reply gets
		/// its own background thread.
		/// </summary>
		private void ParseRespThread( BaseDto dto )
		{
			
			if ( client.isThreadSafeMode ) {
			
				ExecuteAction( dto );
		
			}else{
			
				ThreadStart threadStart = ()=> {ExecuteAction( dto );};
				Thread thread = new Thread( threadStart ) {IsBackground=true};
				thread.Start();

			}
		}

		/// <summary>
		/// Finds the action by the command name in dto.msg; with no action the reply is dropped.
		/// </summary>
		void ExecuteAction(  BaseDto dto ) {
			BaseAction action =	client.actionMgr.GetAction( dto.msg );
			
			if ( action != null ) {

				action.DoProcess(dto);

			}
		}

		/// <summary>
		/// req_id is read as an int and is -1 when absent. The matching DTO is removed from
		/// eventManager and reused, or a new one is made, and its response JSON is filled from the
		/// SFS object for both the received and sent sides. Exceptions are logged and not rethrown.
		/// </summary>
		private void OnExtensionResponse(BaseEvent evt)
		{

			try {
				
				string  cmd = (string)evt.Params["cmd"];
				
				ISFSObject obj = (SFSObject)evt.Params["params"];

				long req_id = -1;

				if ( obj.ContainsKey( "req_id" ) ) {
					req_id = obj.GetInt( "req_id" );
				}

				BaseDto dto = client.eventManager.GetDto(req_id);
				client.eventManager.RemoveEventListener( dto );

				// A reply with no waiting DTO still reaches its action through a fresh BaseDto.
				if ( dto == null ) {
					dto = new BaseDto();
				}

				JSONObject json = dto.resposeJSON;
				if ( json == null ) {
					json = new JSONObject();
					dto.resposeJSON = json;
				}

				json.sfsRecObj = obj;
				json.Add( "msg" , cmd );

				json.ParseRecdJosn ( obj );
				json.ParseSendJosn( obj );

				dto.msg = cmd;
				dto.cmd = json.GetRecd<string>("cmd");
				
				bool pre = DoPreProcess( json ); 
				
				// An error code closes the connection instead of running the action.
				if ( pre ) {
					DisConnect();
					return ;
				}

				ParseRespThread ( dto );


			} catch (Exception ex) {
				
				DebugTool.LogError( "Exception handling response: " , ex.Message , " >>> " , ex.StackTrace);
			}
		}

		public void Update() 
		{ 

		}


		/// <summary>
		/// The DTO's resposeJSON carries the outgoing request: sfsSendObj is the payload and msg
		/// names the extension command.
		/// </summary>
		public void SendMsg( BaseDto dto )
		{
			SendMsgNow( dto.resposeJSON );
		}
		
		private void SendMsgNow ( JSONObject json )
		{	
	
			ISFSObject obj = json.sfsSendObj;
			string msg = json.GetSend<string>("msg");
			
			IRequest request = new ExtensionRequest(msg, obj );
			
			smartFox.Send(request);
			
		}
	
		public bool IsConnected {
			get {
				if ( smartFox != null ) {
					return smartFox.IsConnected;
				}
				return false;
			}
		}
	
		public bool IsConnecting
		{
			get {
				if ( smartFox != null ) {
					return smartFox.IsConnecting;
				}
				return false;
			}
		}
	
		public void JoinRoom( string roomId )
		{
			IRequest request = new JoinRoomRequest( roomId );
			smartFox.Send(request);
		}
		
		public void JoinRoom( string roomId , string pwd )
		{
			smartFox.Send( new JoinRoomRequest( roomId , pwd ) );
		}
		
		public void CreateRoom( string roomId )
		{
			// Creates the room with an empty password.
			CreateRoom( roomId , string.Empty );
		}
		
		/// <summary>
		/// Creates a game room in group "default" for up to 200 users with no spectators and with
		/// enter, exit, count and variable events on. The true argument joins the room once it is
		/// created, leaving LastJoinedRoom.
		/// </summary>
		public void CreateRoom( string roomId , string pwd )
		{
			RoomSettings settings = new RoomSettings(roomId);
			
			settings.GroupId = "default";
			settings.IsGame = true;
			settings.MaxUsers = 200;
			settings.MaxSpectators = 0;
			settings.Password = pwd;
			settings.Events = new RoomEvents();
			settings.Events.AllowUserCountChange = true;
			settings.Events.AllowUserEnter = true;
			settings.Events.AllowUserExit = true;
			settings.Events.AllowUserVariablesUpdate = true;

			CreateRoomRequest request = new CreateRoomRequest(settings, true, smartFox.LastJoinedRoom);

			smartFox.Send(request);
		}
		
		/// <summary>
		/// Leaves the most recently joined room.
		/// </summary>
		public void ExitRoom()
		{
			smartFox.Send( new LeaveRoomRequest( smartFox.LastJoinedRoom ) );
		}

		/// <summary>
		/// Same as OnApplicationQuit: disconnects only if connected, and marks the disconnect
		/// manual.
		/// </summary>
		public void LogoutGC()
		{
			OnApplicationQuit();
		}
	}
}

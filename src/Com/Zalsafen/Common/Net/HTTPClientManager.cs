/*
 * Queues outgoing JSON requests, sends them one at a time through HTTPBase, and routes each reply
 * through retry rules and a registered action. SendMsg and AddSend file requests in requestList
 * keyed by req_id, so the lowest req_id goes first. FixedUpdate must be called regularly:
 * SendExecute sends at most one request every 0.5 s, HTTPBase is ticked, and ResposeExecute
 * handles one queued reply. Failed replies go to HttpTimeOut, which may queue the request again;
 * good replies go to ParseResp, which checks ret_val before the action runs. Reachability lives in
 * the static HTTPBase.netSettings, which every instance shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.Threading;

using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Net
{
	public class HTTPClientManager
	{
		/// <summary>
		/// Records the creating thread as the main thread, so IsMainThread is only meaningful if
		/// the manager is built on Unity's main thread.
		/// </summary>
		public HTTPClientManager(YxClient client)
		{
			this.client = client;

			httpBase = new HTTPBase(client );

			requestList = new SortedList<long, JSONObject>();
			browserCookie = string.Empty;

			// Reads Unity's reachability at creation so netSettings starts from a measured state.
			CheckNetSettings();
			
			mainThread = Thread.CurrentThread;
		}
	
		public bool IsMainThread {
			get {
				return Thread.CurrentThread == mainThread;
			}
		}
		
		/// <summary>
		/// Maps Unity's reachability into the shared static netSettings; any value outside the
		/// three handled cases leaves netSettings unchanged.
		/// </summary>
		public void CheckNetSettings()
		{

			switch ( Application.internetReachability )
			{
				case NetworkReachability.ReachableViaLocalAreaNetwork:
					Debug.Log("[HTTPClientManager.CheckNetSettings] WiFi");
					netSettings = NetSettings.WIFI;
					break;
				case NetworkReachability.ReachableViaCarrierDataNetwork:
					Debug.Log("[HTTPClientManager.CheckNetSettings] GPRS or 3G");
					netSettings = NetSettings.GPRS_3G;
					break;
				case NetworkReachability.NotReachable:
					Debug.Log("[HTTPClientManager.CheckNetSettings] Not Reachable");
					netSettings = NetSettings.NOT_REACHABLE;
					break;
			}

		}

		/// <summary>
		/// Backed by a static on HTTPBase, so a change made through any manager or through HTTPBase
		/// is seen by all of them.
		/// </summary>
		public static NetSettings netSettings {
			set {
				HTTPBase.netSettings = value;
			}
			get {
				return HTTPBase.netSettings;
			}
		}

		public void SetCookieVal( string key , string val )
		{
			httpBase.SetCookieVal(key,val);
		}

		public string GetCookieVal( string key )
		{
			return httpBase.GetCookieVal(key);
		}

		/// <summary>
		/// Only NOT_REACHABLE and READY count as unable, so TEMPORARILY_UN_REACHABLE still reads as
		/// able here.
		/// </summary>
		public bool clientNetAble {
			get {
				return (netSettings != NetSettings.NOT_REACHABLE && netSettings != NetSettings.READY );
			}
		}

		public bool clientNetUnable {
			get {
				return ( NetSettings.NOT_REACHABLE == HTTPBase.netSettings );
			}
	
			// Setting false does not restore a connection type; it sets READY, which clientNetAble
			// treats as unable until CheckNetSettings runs again.
			set {
				if (value) {
					HTTPBase.netSettings = NetSettings.NOT_REACHABLE;
				}else{
					HTTPBase.netSettings = NetSettings.READY;
				}
			}
		}

		/// <summary>
		/// Refreshes the shared netSettings from Unity before answering, so reading this property
		/// changes state.
		/// </summary>
		public bool cleintNetAbleAndChkNetSettings {
			get {
				CheckNetSettings();

				return clientNetAble;
			}
		}


		public bool serverNetAble {
			get {
				return (netState == NetState.ENABLE);
			}
		}

		public bool serverNetUnable {
			get {
				return (netState == NetState.UNABLE);
			}
		}

		/// <summary>
		/// Resets try_cnt to 0; AddSend raises it to 1 when the request is queued.
		/// </summary>
		public void SendMsg( JSONObject json )
		{
			json.JustAdd("try_cnt",0);
			AddSend(json);
		}

		public void DownloadFile( string url , string fileName , DownLoadCallBack callback ,DownLoadData data )
		{
			httpBase.DownloadFileThread( url , fileName , callback , data );
		}


		/// <summary>
		/// Past 500 pending requests, a new one is dropped with only a warning. A request gives up
		/// once try_cnt exceeds 5, or, after entering the game, once try_cnt reaches try_total_cnt
		/// (default 1). Example: in game with no try_total_cnt, a request coming back after one
		/// failure has try_cnt 1 &gt;= 1, so NET_ENABLE is dispatched instead of a resend.
		/// </summary>
		void AddSend ( JSONObject json )
		{
			
			DebugTool.LogError("[HTTPClientManager.AddSend] AddSend Start ! json : " + json.ToString() );
		
			if ( requestList.Count < 500 ) {

				int tryCnt = json.GetSend<int>("try_cnt");
	
				int tryTotal = 1;
				if ( json.SendHasKey("try_total_cnt") ) {
					tryTotal = json.GetSend<int>("try_total_cnt");
				}

				if ( tryCnt > 5 || ( client.IsEnterGame && tryCnt >= tryTotal  ) ) {
					
					DebugTool.Log("[HTTPClientManager.AddSend] net enable ! request json : " + json.ToString() );
					client.DispatchEvent( YxEventType.NET_ENABLE , json );
					
				}else{
					json.JustAdd("try_cnt", tryCnt + 1);
					// Keyed by req_id, so a request with the same req_id replaces the pending one
					// instead of adding a second entry.
					requestList[ json.GetSend<int>("req_id") ] = json;
				}

				

			} else {

				DebugTool.LogWarning ("[HTTPClientManager.AddSend] Too many requests !");

			}
		}


		/// <summary>
		/// Handed to HTTPBase as the reply callback; it only queues the reply, and the reply is
		/// handled later by ResposeExecute.
		/// </summary>
		void AddRespose( ResponseData data )
		{
			DebugTool.Log("[HTTPClientManager.AddRespose] response data send json : ",data.sendJson );
			responseList.Enqueue(data);
		}

		/// <summary>
		/// Handles at most one reply per call, oldest first.
		/// </summary>
		void ResposeExecute()
		{
			if ( responseList.Count <= 0 ) {
				return ;
			}
			
			ResponseData data = responseList.Dequeue();
			DebugTool.Log("[HTTPClientManager.ResposeExecute] responseList.Dequeue . " + data.sendJson);

			// With a www result, error text from either source counts as failure; without one,
			// only HttpStatusCode.OK counts as success and every other status takes the retry
			// path.
			if ( data.www != null ) {
		
				if ( !CommonUtils.IsEmpty( data.respError) || !CommonUtils.IsEmpty( data.www.error ) ) {
					DebugTool.Log("[HTTPClientManager.ResposeExecute] respError : " + data.respError + ", data.www.error : " + data.www.error + ", data : " + data.sendJson.ToString () );
					HttpTimeOut( data.sendJson );
				}else{
					ParseRespThread( data , data.wwwText , true );
				}
			
			}else{
	
				switch ( data.status )
				{
					case HttpStatusCode.OK:
						ParseRespThread ( data , data.resp , true);
						break;
					default:
						HttpTimeOut( data.sendJson );
						break;
				}
	
			}
		}

		void SendExecute()
		{
			if ( requestList.Count <= 0 ) {
				return ;
			}

			// Throttles sending to one request per sleepTime seconds of Time.time; the clock only
			// advances when something is pending.
			if ( Time.time - preSendTime < sleepTime ) {
				return;
			}

			preSendTime = Time.time;

			// On multi-login the HTTP session is torn down and the queue is left untouched.
			if ( client.IsMultiLogin ) {
				Logout();
				return;
			}

			// Keys[0] is the smallest req_id. The request is removed before sending, so a failure
			// has to queue it again through AddSend.
			long reqId = requestList.Keys[0];
			JSONObject json = null;
			requestList.TryGetValue( reqId , out json );
			requestList.Remove( reqId );
			
			httpBase.TimeoutTime= 50000;
			// The cached state is trusted only when it fits the game phase; if it reads
			// unreachable in game, or reachable before entering the game, Unity's reachability is
			// checked again.
			bool connect = !clientNetUnable;
			if ( ( connect == false && client.IsEnterGame == true) || ( connect && client.IsEnterGame == false) ) {
				connect = cleintNetAbleAndChkNetSettings;
			}
			if ( connect ) {
				// An http_method of "2" sends a GET and any other value sends a POST; without
				// http_method, a missing or empty url falls back to the configured httpServer.
				bool hasHttpMethod = json.SendHasKey("http_method");
				if ( hasHttpMethod ) {
					string method = json.GetSend<string>("http_method");
					string url = json.GetSend<string>("url");
				
					if ( method == "2" ) {
						httpBase.GetDataThread( url , json , AddRespose );
					}else{
						httpBase.PostDataThread( url , json , AddRespose );
					}


					
				}else{

					bool hasUrl = json.SendHasKey("url");

					if ( hasUrl ) {

						string url = json.GetSend<string>("url");

						if ( CommonUtils.IsEmpty(url) ) {
							url = client.yxCfgData.httpServer;
						}
						
						httpBase.PostDataThread( url , json , AddRespose );
					}else{
						httpBase.PostDataThread( client.yxCfgData.httpServer , json , AddRespose );
					}

				}
	
			}else{
		
				// With no connection the request is not queued again; listeners get NET_ENABLE
				// with it.
				client.DispatchEvent ( YxEventType.NET_ENABLE , json );
		
			}

		}

		/// <summary>
		/// Picks a retry policy by the request's msg. ping_pong and handshake retry until try_cnt
		/// reaches 6, swapping netSettings between GPRS_3G and TEMPORARILY_UN_REACHABLE on each
		/// retry. pay always goes back to AddSend, so only AddSend's limit of more than 5 ends it.
		/// login gives up at 6. Any other msg gives up after one try once in game. Every retry also
		/// passes AddSend's own limits.
		/// </summary>
		bool HttpTimeOut ( JSONObject json )
		{
			bool timeOut = false;

			string msg = json.GetSend<string>("msg");
			
			int tryCnt = json.GetSend<int>("try_cnt");

			switch(msg)
			{
				case "ping_pong" :

				case "handshake" :

					if ( tryCnt >= 6 ) {
						//网络延时报错
						client.DispatchEvent ( YxEventType.NET_ENABLE , json );
					}else{
						if(netSettings == NetSettings.GPRS_3G)
							netSettings = NetSettings.TEMPORARILY_UN_REACHABLE;
						else if(netSettings == NetSettings.TEMPORARILY_UN_REACHABLE)
							netSettings = NetSettings.GPRS_3G;
						AddSend ( json );
					}

					break;

				case "pay" :

					AddSend ( json );
					break;

				case "login" :
					// Reset here so the login limit is always 3 * 2 = 6 tries.
					checkNetCnt = 3;
					if ( tryCnt >= checkNetCnt * 2 ) {
						//网络延时报错
						client.DispatchEvent ( YxEventType.NET_ENABLE , json );
					}else{
						AddSend ( json );
					}
					break;


				default:

					if ( client.IsEnterGame && tryCnt >= 1 ) {
						//网络延时报错
						client.DispatchEvent ( YxEventType.NET_ENABLE , json );
					}else{
						AddSend ( json );
					}
					break;
			}

			return timeOut;
		}


		/// <summary>
		/// Returns true when an event has fully handled the ret_val and normal action processing
		/// must stop; a missing ret_val (read as "-1") and any unlisted code return false.
		/// </summary>
		public bool DoPreProcess( JSONObject json )
		{
			
			string retVal = json.GetRecd<string>( "ret_val" , "-1" );
			
			if ( retVal.Equals("-1") ) {
				return false;
			}
			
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

				// These codes put the json back on the send queue and still return false, so the
				// caller goes on to normal processing as well.
				case "502" :
				case "504" :
					AddSend( json );
					break;
				//您的帐号在其它设备上登录，您已被迫下线！
				case "98" :
					// Tears down the HTTP session before listeners hear of the other-device login.
					Logout();
					client.DispatchEvent ( YxEventType.OTHER_DEVICE_LOGIN , json );
					return true;
				case "97" :
					client.DispatchEvent ( YxEventType.OFFLINE , json );	
					return true;


				// Any other ret_val, including success codes, continues to normal processing.
				default :
					break;
			}
			return false;
		}

		/// <summary>
		/// In thread-safe mode the reply is parsed on the caller's thread; otherwise each reply
		/// gets its own background thread, so ParseResp sends its logging and cleanup to the main
		/// thread.
		/// </summary>
		public void ParseRespThread ( ResponseData data , string respStr , bool fromServer )
		{
			
			if ( client.isThreadSafeMode ) {
				ParseResp(data,respStr,fromServer);
			}else{
				ThreadStart threadStart = ()=>{ ParseResp(data,respStr,fromServer); };
				Thread thread = new Thread( threadStart)  {IsBackground=true};
				thread.Start();
			}
		}

		void PrintThreadState(){
			for ( int i = 0 ; i < threadList.Count ; i++ ) {
				DebugTool.Log( threadList[i].ThreadState );
			}
		}

		void Log( object param ){
			string str  = param as string;
			DebugTool.Log(str);
		}

		void LogWarning( object param ){
			string str  = param as string;
			DebugTool.LogWarning(str);
		}

		/// <summary>
		/// Any reply that reaches here marks the server reachable, before ret_val is checked. The
		/// reply is parsed into the request's JSONObject and pre-processed. The action registered
		/// for the request's msg then receives the DTO stored under req_id, which is removed from
		/// eventManager first. Only an unparseable reply returns false; exceptions are logged and
		/// the method returns true.
		/// </summary>
		public bool ParseResp( ResponseData data , string respStr , bool fromServer )
		{
			
			JSONObject sendJson = data.sendJson;

			netState = NetState.ENABLE;
			
			if (sendJson != null && YxPlat.IsEditor) {
				DebugTool.LogError ("[HTTPClientManager.ParseResp] Request : ", data.sendJson.ToString (), ", Response : ", respStr);
			}
		
			try {

				JSONObject json = sendJson.ParseRecdJosn( respStr );

				if ( json == null ) {
					DebugTool.LogError("=================================ParseResp json isnull");
					return false;
				}
				
				bool pre = DoPreProcess( json ); 
				
				if ( pre ) {
					client.eventManager.DispatchToMainThread( Log , "[HTTPClientManager.ParseResp] DoPreProcess true .");
					return pre;
				}

				string type = json.GetSend<string>( "msg" );
			
				BaseAction action = client.actionMgr.GetAction(type);

				if ( action == null ) {
					client.eventManager.DispatchToMainThread( Log , "[HTTPClientManager.ParseResp] baseAction == null .");
					return true;
				}
				long userReqID = json.GetSend<long>( "req_id" );
				BaseDto dto = client.eventManager.GetDto( userReqID );
				client.eventManager.RemoveEventListener( dto );

				dto.resposeJSON = json;

				action.DoProcess( dto );


				// Cleanup of the reply data runs on the main thread after the action.
				client.DispatchToMainThread( data.GC , null );

			} catch (Exception ex) {
			
				client.eventManager.DispatchToMainThread( LogWarning , "[HTTPClientManager.ParseResp] exception : " + ex.Message + ex.StackTrace );
			}

			return true;
		}

		public void UploadFile( 	string url , string paramName , string file ,
		                        	string contentType , BaseDto dto )
		{
			httpBase.UploadFileThread( url , paramName , file , contentType , dto );
		}

		public void Logout() 
		{
			httpBase.LogoutGC();
		}

		/// <summary>
		/// Has the same effect as Logout.
		/// </summary>
		public void GC() 
		{
			httpBase.LogoutGC();
		}

		public void Update(){

		}
		
		/// <summary>
		/// Order per tick: send one pending request, advance HTTPBase, then handle one reply.
		/// </summary>
		public	void FixedUpdate()
		{
			
			SendExecute();
			
			httpBase.FixedUpdate();
			
			ResposeExecute();
				
		}


		/// <summary>
		/// Pending requests ordered by req_id; responseList is filled by AddRespose and drained by
		/// ResposeExecute.
		/// </summary>
		private 	SortedList<long,JSONObject> requestList;
		private 	Queue<ResponseData> responseList = new Queue<ResponseData>();


		private		YxClient client;
		private		HTTPBase httpBase;

		private		Thread mainThread;

		public string browserCookie;
		
		/// <summary>
		/// Set to ENABLE by ParseResp; serverNetAble and serverNetUnable read it.
		/// </summary>
		public NetState netState;
		/// <summary>
		/// Minimum gap in seconds between two sends, measured with Time.time.
		/// </summary>
		private float sleepTime = 0.5f;
		private float preSendTime;
		private int checkNetCnt = 3;
		List<Thread> threadList = new List<Thread>();
	}
}

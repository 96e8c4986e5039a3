/*
 * Turns SmartFoxServer results, carried in a BaseDto whose response JSON holds a "msg" name and a
 * "ret_val" code, into SMART_EVENT dispatches on actionMgr.client. DoSuccess and DoFail read "msg"
 * and route it to one private handler per message kind. Each handler reads "ret_val", where "1"
 * marks failure, and dispatches an object array whose first element is a SmartEvent code and whose
 * last element is the dto. Login failures put the error code between them, so listeners should
 * index the payload from both ends.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Enum;
using Sfs2X.Entities;
using Sfs2X.Util;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Action.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Action.Impl{
	/// <summary>
	/// 【Smart 事件处理】
	/// </summary>
	public class SmartEventAction : AbstractBaseAction{

		/// <summary>
		/// 连接注册关系表（错误码---数值）
		/// </summary>
		private static Dictionary<string, int> connectErrorCodes;
		/// <summary>
		/// 登录注册关系表 （错误码---数值）
		/// </summary>
		private static Dictionary<string, int> loginErrorCodes;
		/// <summary>
		/// 加入场景注册关系表（错误码---数值）
		/// </summary>
		private static Dictionary<string, int> joinRoomErrorCodes;
		/// <summary>
		/// 退出场景注册关系表（错误码---数值）
		/// </summary>
		private static Dictionary<string, int> exitRoomErrorCodes;
		/// <summary>
		/// sfs user状态变更 （错误码---数值）
		/// </summary>
		private static Dictionary<string, int> userStateErrorCodes;
		/// <summary>
		/// 发送数据 （错误码---数值）
		/// </summary>
		private static Dictionary<string, int> sendErrorCodes;
		private static Dictionary<string, int> buddyVariableErrorCodes;
		private static Dictionary<string, int> userVariableErrorCodes;
		
		
		public SmartEventAction(){

		}
		
		/// <summary>
		/// 处理成功消息
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		public override void DoSuccess(BaseDto dto){
			DebugTool.Log("[SmartEventAction.DoSuccess]");
			// Base handling runs before routing, so it finishes before any SMART_EVENT below is
			// dispatched.
			base.DoSuccess (dto);
			
			JSONObject jb = dto.resposeJSON;

			string msg = jb.GetRecd<string>("msg");
			
			// A missing or unknown msg value falls to default and raises no event; "socket_msg" is
			// matched by a literal rather than a constant.
			switch (msg) {
			case ConnectConst.MSG_VAL:
				ConnectRet (dto);
				break;
			case LoginConst.MSG_VAL:
				LoginRet (dto);
				break;
			case JoinRoomConst.MSG_VAL:
				JoinRoomRet (dto);
				break;
			case ExitRoomConst.MSG_VAL:
				ExitRoomRet(dto);
				break;
			case "socket_msg":
				SocketRet(dto);
				break;
			default:
				break;
			}
		}
		
		public override void DoFail (BaseDto dto){
			DebugTool.Log("[SmartEventAction.DoFail]");
			base.DoFail (dto);
			
			JSONObject jb = dto.resposeJSON;
			string msg = jb.GetRecd<string>("msg");
			
			// Only connect, login and join_room failures are routed here; exit_room and socket_msg
			// failures reach default and raise nothing.
			switch (msg) {
			case ConnectConst.MSG_VAL:
				ConnectRet (dto);
				break;
			case LoginConst.MSG_VAL:
				LoginRet (dto);
				break;
			case JoinRoomConst.MSG_VAL:
				DebugTool.Log("join room failed!");
				// JoinRoomRet decides by ret_val alone, so a failure that arrives here with a
				// ret_val other than "1" still dispatches EVENT_JOIN_ROOM.
				JoinRoomRet (dto);
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Connections the ret handler.
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		private void ConnectRet(BaseDto dto){
			// Only "0" and "1" raise events; any other ret_val, including a missing one,
			// dispatches nothing.
			JSONObject jb = dto.resposeJSON;
			string ret_val = jb.GetRecd<string>("ret_val");
			switch (ret_val) {
			case "0":
				/// 连接成功
				actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
					SmartEvent.EVENT_CONNECT_SUCCESS,
					dto
				});
				break;
				// connect to server failed
			case "1":
				// Per ConnectConst, cmd is "1" for a connect request and "2" for a lost-connection
				// request; neither value changes what is dispatched below.
				string cmdConnect = jb.GetSend<string>("cmd");
				switch (cmdConnect) {
				case ConnectConst.CMD_CONNECT:
					break;
				case ConnectConst.CMD_LOST_CONNECT:
					break;
				}
				/// 连接失败原因
				/// <remarks>
				/// User manually disconnected \\ ClientDisconnectionReason.MANUAL
				/// Unknown reason \\ ClientDisconnectionReason.UNKNOWN
				/// Connection lost \\ ClientDisconnectionReason.IDLE
				/// Client was kicked by an extension or by a moderator \\ ClientDisconnectionReason.KICK 
				/// </remarks>
				var failedReason = jb.GetRecd<string>(ConnectConst.REASON);
				// Whatever the reason, including one that matches none of these four, control
				// reaches the EVENT_CONNECT_FAIL dispatch. Listeners that need the reason must
				// read it from the dto.
				if (failedReason == ClientDisconnectionReason.UNKNOWN) {

				} else if (failedReason == ClientDisconnectionReason.IDLE) {
					
				} else if (failedReason == ClientDisconnectionReason.KICK) {
					
				} else if (failedReason == ClientDisconnectionReason.MANUAL) {
					
				}
				/// 连接失败
				actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
					SmartEvent.EVENT_CONNECT_FAIL,
					dto
				});
				break;
			default:
				break;
			}			
		}
		
		/// <summary>
		/// 登录结果
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		private void LoginRet(BaseDto dto){
			JSONObject jb = dto.resposeJSON;
			
			DebugTool.Log("[SmartEventAction.LoginRet]");
			string ret_val = jb.GetRecd<string>("ret_val");
			switch (ret_val) {
			case "0":
				/// 登录成功，返回用户数据
				actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
					SmartEvent.EVENT_LOGIN_SUCCESS,
					dto
				});
				break;
			case "1":
				string err_code = jb.GetRecd<string>("err_code");
				// When "err_code" is empty, this reads the integer "errorCode" field instead and
				// converts it to text so it can match the string constants. For example, errorCode
				// 3 becomes "3", which is RET_TYPE_SYSTEM_BLOCK.
				if (CommonUtils.IsEmpty(err_code)){
					int _err_code = jb.GetRecd<int>("errorCode");
					err_code = _err_code.ToString();
				}
				
				// Only codes "1" (RET_TYPE_NO_EXIST) and "3" (RET_TYPE_SYSTEM_BLOCK) dispatch
				// EVENT_LOGIN_FAIL; codes such as "2" or "4" end here with no event. This payload
				// has three elements: the event, the error code and the dto.
				switch (err_code){
				case LoginConst.RET_TYPE_NO_EXIST:
					actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
						SmartEvent.EVENT_LOGIN_FAIL,
						err_code,
						dto
					});
					break;
				case LoginConst.RET_TYPE_SYSTEM_BLOCK:
					DebugTool.Log("[SmartEventAction.LoginRet] bad password . ");
					actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
						SmartEvent.EVENT_LOGIN_FAIL,
						err_code,
						dto
					});
					break;
				}
				break;
			default:
				break;
			}			
		}

		/// <summary>
		/// 加入场景结果
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		private void JoinRoomRet (BaseDto dto)
		{
			DebugTool.Log("[SmartEventAction.JoinRoomRet]");

			JSONObject jb = dto.resposeJSON;
			var ret_val = jb.GetRecd<string>("ret_val");
			// Only the exact string "1" counts as failure; "0", any other value and a missing
			// ret_val all take the success branch. A failed join is reported as EVENT_EXIT_ROOM,
			// not as a separate join-fail event.
			if (ret_val == "1") {
				DebugTool.Log("[SmartEventAction.JoinRoomRet] join room fail");
				
				/// join room fail
				actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
					SmartEvent.EVENT_EXIT_ROOM,
					dto
				});
			}else {
				DebugTool.Log("[SmartEventAction.JoinRoomRet] join room success");
	
				actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
					SmartEvent.EVENT_JOIN_ROOM,
					dto
				});
			}

		}

		/// <summary>
		/// Exits the room ret.
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		private void ExitRoomRet(BaseDto dto){
			JSONObject jb = dto.resposeJSON;
			
			string ret_val = jb.GetRecd<string>("ret_val");
			switch (ret_val) {
			case "0":
				DebugTool.Log("[SmartEventAction.ExitRoomRet] exit room : " + jb.ToString());
				// Expects a "user" entry holding an SFSUser. IsItMe separates the local user's own
				// exit, which raises EVENT_EXIT_ROOM, from another user leaving, which is only
				// logged.
				SFSUser exitUser = jb.GetRecd<SFSUser>("user");
				if (!exitUser.IsItMe) {
					/// 同步其他用户状态
					DebugTool.Log("[SmartEventAction.ExitRoomRet] sync user status . exit sfs user id : " + exitUser.Id);
				} else {
					/// 退出房间成功
					DebugTool.Log("[SmartEventAction.ExitRoomRet] exit room . ");
					actionMgr.client.DispatchEvent (YxEventType.SMART_EVENT, new object[] {
						SmartEvent.EVENT_EXIT_ROOM,
						dto
					});
				}
				break;
			default:
				break;
			}			
		}
		
		
		/// <summary>
		/// socket 消息处理
		/// </summary>
		/// <param name='dto'>
		/// Dto.
		/// </param>
		private void SocketRet(BaseDto dto){			
			JSONObject jb = dto.resposeJSON;
			
			DebugTool.Log("[SmartEventAction.SocketRet] soket : " + jb.ToString());
			
			// Socket messages never dispatch an event: "0" does nothing, and any other value only
			// logs.
			string ret_val = jb.GetRecd<string>("ret_val");
			switch (ret_val) {
			case "0":
				
				break;
			default:
				DebugTool.Log("[SmartEventAction.SocketRet] soket error . ");
				break;
			}	
		}
	}
}

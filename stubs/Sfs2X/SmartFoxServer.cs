// Stand-in for the SmartFox client (and its server): the plain in-process server. Connecting,
// logging in, joining or creating a room always succeed; leaving a room answers USER_EXIT_ROOM; an
// extension request is answered with EXTENSION_RESPONSE of the same command carrying a copy of the
// request's data (plus "ret_val" "0", the client's success value, when the request has none).
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
	internal class SmartFoxServer
	{
		private readonly Dictionary<string, SFSRoom> rooms = new Dictionary<string, SFSRoom>();
		private SFSUser user;
		private int nextUserId = 1;
		private int nextRoomId = 1;

		public BaseEvent Connect()
		{
			return new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", true } });
		}

		public BaseEvent Disconnect()
		{
			user = null;
			return new SFSEvent(SFSEvent.CONNECTION_LOST, new Hashtable { { "reason", ClientDisconnectionReason.MANUAL } });
		}

		public List<BaseEvent> Answer(IRequest request, Room lastJoinedRoom)
		{
			List<BaseEvent> answer = new List<BaseEvent>();
			lock (rooms)
			{
				if (request is LoginRequest)
				{
					LoginRequest login = (LoginRequest)request;
					int id = nextUserId++;
					string name = string.IsNullOrEmpty(login.UserName) ? "Guest#" + id : login.UserName;
					user = new SFSUser(id, name, true);
					answer.Add(new SFSEvent(SFSEvent.LOGIN, new Hashtable { { "user", user }, { "data", new SFSObject() } }));
				}
				else if (request is JoinRoomRequest)
				{
					JoinRoomRequest join = (JoinRoomRequest)request;
					answer.Add(Join(FindOrMake(join.Id, "default", false)));
				}
				else if (request is CreateRoomRequest)
				{
					CreateRoomRequest create = (CreateRoomRequest)request;
					SFSRoom room = FindOrMake(create.Settings.Name, create.Settings.GroupId, create.Settings.IsGame);
					if (create.AutoJoin)
					{
						answer.Add(Join(room));
					}
				}
				else if (request is LeaveRoomRequest)
				{
					Room room = ((LeaveRoomRequest)request).Room ?? lastJoinedRoom;
					if (room != null)
					{
						room.IsJoined = false;
						answer.Add(new SFSEvent(SFSEvent.USER_EXIT_ROOM, new Hashtable { { "user", user }, { "room", room } }));
					}
				}
				else if (request is ExtensionRequest)
				{
					ExtensionRequest ext = (ExtensionRequest)request;
					SFSObject data = (SFSObject)SFSJson.Copy(ext.Parameters);
					if (!data.ContainsKey("ret_val"))
					{
						data.PutUtfString("ret_val", "0");
					}
					Hashtable args = new Hashtable { { "cmd", ext.Command }, { "params", data } };
					if (ext.Room != null)
					{
						args["room"] = ext.Room;
					}
					answer.Add(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, args));
				}
			}
			return answer;
		}

		private BaseEvent Join(SFSRoom room)
		{
			room.IsJoined = true;
			return new SFSEvent(SFSEvent.ROOM_JOIN, new Hashtable { { "room", room } });
		}

		/// <summary>id: a room name, a room id or a Room; an unknown room is made on the spot.</summary>
		private SFSRoom FindOrMake(object id, string groupId, bool isGame)
		{
			if (id is SFSRoom)
			{
				return (SFSRoom)id;
			}
			foreach (SFSRoom known in rooms.Values)
			{
				if (id is int && known.Id == (int)id)
				{
					return known;
				}
			}
			string name = id.ToString();
			SFSRoom room;
			if (!rooms.TryGetValue(name, out room))
			{
				room = new SFSRoom(nextRoomId++, name, groupId, isGame);
				rooms[name] = room;
			}
			return room;
		}
	}
}

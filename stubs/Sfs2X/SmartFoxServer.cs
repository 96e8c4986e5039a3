// Stand-in for the SmartFox client (and its server): the plain in-process server. Connecting,
// logging in, joining or creating a room always succeed; leaving a room answers USER_EXIT_ROOM; an
// extension request is answered with EXTENSION_RESPONSE of the same command carrying a copy of the
// request's data (plus "ret_val" "0", the client's success value, when the request has none).
// Each room also holds the other players of Residents, as the game's room extension keeps them: the
// one who joins is told them (EXTENSION_RESPONSE "park", cmd "2", "users": their user records with
// their pets), and one whose "stay" (seconds) has passed leaves the room ("park", cmd "3", "user_id").
using System;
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
		private string userId;

		/// <summary>The room's other players: one stays "stay" seconds after the joiner came, else all along.</summary>
		private const string Residents = """
			[{"user_data": {"user_id": 10002, "nick_name": "TW9tbw==", "lv": 8, "user_gender": 2, "plate": 100002,
				"pets_data": {"20101": {"pets_id": 20101, "user_id": 10002, "pets_type": 3, "pets_name": "55CD55CD", "gender": "2", "lv": 5, "eat": 60, "drink": 60, "clean": 60, "emotion": 60, "health": 100}}}},
			 {"user_data": {"user_id": 10009, "nick_name": "SmFjaw==", "lv": 4, "user_gender": 1, "plate": 100009,
				"pets_data": {"20901": {"pets_id": 20901, "user_id": 10009, "pets_type": 1, "pets_name": "5pe65pe6", "gender": "1", "lv": 3, "eat": 60, "drink": 60, "clean": 60, "emotion": 60, "health": 100}}}},
			 {"stay": 10, "user_data": {"user_id": 10003, "nick_name": "QW15", "lv": 3, "user_gender": 2, "plate": 100003,
				"pets_data": {"20301": {"pets_id": 20301, "user_id": 10003, "pets_type": 2, "pets_name": "5Zif5Zif", "gender": "2", "lv": 2, "eat": 60, "drink": 60, "clean": 60, "emotion": 60, "health": 100}}}}]
			""";

		/// <summary>The residents' leaving, due at their times, while the joiner is in the room.</summary>
		private readonly List<KeyValuePair<DateTime, BaseEvent>> leaving = new List<KeyValuePair<DateTime, BaseEvent>>();

		public BaseEvent Connect()
		{
			return new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", true } });
		}

		public BaseEvent Disconnect()
		{
			user = null;
			lock (rooms)
			{
				leaving.Clear();
			}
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
					userId = login.Parameters == null ? null : login.Parameters.GetUtfString("user_id");
					answer.Add(new SFSEvent(SFSEvent.LOGIN, new Hashtable { { "user", user }, { "data", new SFSObject() } }));
				}
				else if (request is JoinRoomRequest)
				{
					JoinRoomRequest join = (JoinRoomRequest)request;
					answer.AddRange(Join(FindOrMake(join.Id, "default", false)));
				}
				else if (request is CreateRoomRequest)
				{
					CreateRoomRequest create = (CreateRoomRequest)request;
					SFSRoom room = FindOrMake(create.Settings.Name, create.Settings.GroupId, create.Settings.IsGame);
					if (create.AutoJoin)
					{
						answer.AddRange(Join(room));
					}
				}
				else if (request is LeaveRoomRequest)
				{
					Room room = ((LeaveRoomRequest)request).Room ?? lastJoinedRoom;
					if (room != null)
					{
						room.IsJoined = false;
						leaving.Clear();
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

		/// <summary>The room joined, then its other players told; the leaving of those who stay a while is set.</summary>
		private List<BaseEvent> Join(SFSRoom room)
		{
			room.IsJoined = true;
			leaving.Clear();
			SFSArray users = new SFSArray();
			SFSArray residents = (SFSArray)SFSJson.Read(Residents);
			for (int n = 0; n < residents.Size(); n++)
			{
				ISFSObject resident = residents.GetSFSObject(n);
				ISFSObject userData = resident.GetSFSObject("user_data");
				if (userData.GetInt("user_id").ToString() == userId)
				{
					continue;
				}
				users.AddSFSObject(userData);
				if (resident.ContainsKey("stay"))
				{
					SFSObject left = new SFSObject();
					left.PutUtfString("cmd", "3");
					left.PutInt("user_id", userData.GetInt("user_id"));
					leaving.Add(new KeyValuePair<DateTime, BaseEvent>(DateTime.UtcNow.AddSeconds(resident.GetInt("stay")), ParkEvent(left, room)));
				}
			}
			SFSObject came = new SFSObject();
			came.PutUtfString("cmd", "2");
			came.PutSFSArray("users", users);
			return new List<BaseEvent> { new SFSEvent(SFSEvent.ROOM_JOIN, new Hashtable { { "room", room } }), ParkEvent(came, room) };
		}

		/// <summary>What the room extension tells of the park's players.</summary>
		private static BaseEvent ParkEvent(SFSObject data, Room room)
		{
			data.PutUtfString("ret_val", "0");
			return new SFSEvent(SFSEvent.EXTENSION_RESPONSE, new Hashtable { { "cmd", "park" }, { "params", data }, { "room", room } });
		}

		/// <summary>The events whose time has come (the residents leaving), taken out.</summary>
		public List<BaseEvent> Due()
		{
			List<BaseEvent> due = new List<BaseEvent>();
			lock (rooms)
			{
				foreach (KeyValuePair<DateTime, BaseEvent> entry in leaving.ToArray())
				{
					if (entry.Key <= DateTime.UtcNow)
					{
						leaving.Remove(entry);
						due.Add(entry.Value);
					}
				}
			}
			return due;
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

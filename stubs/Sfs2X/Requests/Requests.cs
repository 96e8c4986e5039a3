// Stand-in for the SmartFox client (and its server): the requests the client sends; the in-process
// server (SmartFoxServer) answers each one.
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
	}

	public class LoginRequest : IRequest
	{
		public LoginRequest(string userName, string password = "", string zoneName = null, ISFSObject parameters = null)
		{
			UserName = userName;
			Password = password;
			ZoneName = zoneName;
			Parameters = parameters;
		}

		public string UserName { get; private set; }
		public string Password { get; private set; }
		public string ZoneName { get; private set; }
		public ISFSObject Parameters { get; private set; }
	}

	public class JoinRoomRequest : IRequest
	{
		/// <summary>id: the room's name (string), its id (int) or the Room itself.</summary>
		public JoinRoomRequest(object id, string pass = null)
		{
			Id = id;
			Password = pass;
		}

		public object Id { get; private set; }
		public string Password { get; private set; }
	}

	public class LeaveRoomRequest : IRequest
	{
		/// <summary>A null room means the last joined room.</summary>
		public LeaveRoomRequest(Room room = null)
		{
			Room = room;
		}

		public Room Room { get; private set; }
	}

	public class CreateRoomRequest : IRequest
	{
		public CreateRoomRequest(RoomSettings settings, bool autoJoin = false, Room roomToLeave = null)
		{
			Settings = settings;
			AutoJoin = autoJoin;
			RoomToLeave = roomToLeave;
		}

		public RoomSettings Settings { get; private set; }
		public bool AutoJoin { get; private set; }
		public Room RoomToLeave { get; private set; }
	}

	public class ExtensionRequest : IRequest
	{
		public ExtensionRequest(string extCmd, ISFSObject parameters = null, Room room = null)
		{
			Command = extCmd;
			Parameters = parameters ?? new SFSObject();
			Room = room;
		}

		public string Command { get; private set; }
		public ISFSObject Parameters { get; private set; }
		public Room Room { get; private set; }
	}
}

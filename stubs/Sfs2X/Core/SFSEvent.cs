// Stand-in for the SmartFox client (and its server): the event types the client raises.
using System.Collections;

namespace Sfs2X.Core
{
	public class SFSEvent : BaseEvent
	{
		/// <summary>
		/// The real SFSEvent defines more event types, such as PUBLIC_MESSAGE.
		/// </summary>
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string CONNECTION_RETRY = "connectionRetry";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string ROOM_JOIN = "roomJoin";
		public const string ROOM_JOIN_ERROR = "roomJoinError";
		public const string SOCKET_ERROR = "socketError";
		public const string USER_EXIT_ROOM = "userExitRoom";

		public SFSEvent(string type, Hashtable args) : base(type, args)
		{
		}

		public SFSEvent(string type) : base(type, null)
		{
		}
	}
}

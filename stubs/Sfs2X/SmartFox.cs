// Stand-in for the SmartFox client (and its server): no socket is opened; each request is answered
// at once by the in-process server (SmartFoxServer), and the answering events wait in a queue until
// ProcessEvents() hands them to the listeners added by AddEventListener.
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Requests;

namespace Sfs2X
{
	public class SmartFox
	{
		private readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
		private readonly Queue<BaseEvent> events = new Queue<BaseEvent>();
		private readonly SmartFoxServer server = new SmartFoxServer();

		public SmartFox()
		{
		}

		public SmartFox(bool debug)
		{
			Debug = debug;
		}

		public bool Debug { get; set; }
		public bool IsConnected { get; private set; }
		public bool IsConnecting { get; private set; }
		public User MySelf { get; private set; }
		public Room LastJoinedRoom { get; private set; }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			lock (listeners)
			{
				EventListenerDelegate current;
				listeners.TryGetValue(eventType, out current);
				listeners[eventType] = current + listener;
			}
		}

		public void RemoveEventListener(string eventType, EventListenerDelegate listener)
		{
			lock (listeners)
			{
				EventListenerDelegate current;
				if (listeners.TryGetValue(eventType, out current))
				{
					listeners[eventType] = current - listener;
				}
			}
		}

		/// <summary>Accepted; the stand-in writes no log.</summary>
		public void AddLogListener(LogLevel level, EventListenerDelegate listener)
		{
		}

		/// <summary>Accepted; the stand-in measures no lag.</summary>
		public void EnableLagMonitor(bool enabled, int interval, int queueSize)
		{
		}

		/// <summary>Always succeeds: a CONNECTION event with success = true is queued, whatever the host.</summary>
		public void Connect(string host, int port)
		{
			IsConnecting = true;
			Enqueue(server.Connect());
		}

		/// <summary>Queues CONNECTION_LOST with reason MANUAL.</summary>
		public void Disconnect()
		{
			Enqueue(server.Disconnect());
		}

		/// <summary>Ignored unless connected or connecting, as a real client drops what it cannot send.</summary>
		public void Send(IRequest request)
		{
			if (!IsConnected && !IsConnecting)
			{
				return;
			}
			foreach (BaseEvent evt in server.Answer(request, LastJoinedRoom))
			{
				Enqueue(evt);
			}
		}

		/// <summary>Delivers the events queued before this call (and those the server has come to), in order; the
		/// client state follows each one.</summary>
		public void ProcessEvents()
		{
			foreach (BaseEvent evt in server.Due())
			{
				Enqueue(evt);
			}
			BaseEvent[] due;
			lock (events)
			{
				due = events.ToArray();
				events.Clear();
			}
			foreach (BaseEvent evt in due)
			{
				Apply(evt);
				EventListenerDelegate listener;
				lock (listeners)
				{
					listeners.TryGetValue(evt.Type, out listener);
				}
				if (listener != null)
				{
					listener(evt);
				}
			}
		}

		private void Enqueue(BaseEvent evt)
		{
			lock (events)
			{
				events.Enqueue(evt);
			}
		}

		private void Apply(BaseEvent evt)
		{
			switch (evt.Type)
			{
				case SFSEvent.CONNECTION:
					IsConnecting = false;
					IsConnected = (bool)evt.Params["success"];
					break;
				case SFSEvent.CONNECTION_LOST:
					IsConnecting = false;
					IsConnected = false;
					MySelf = null;
					LastJoinedRoom = null;
					break;
				case SFSEvent.LOGIN:
					MySelf = (User)evt.Params["user"];
					break;
				case SFSEvent.ROOM_JOIN:
					LastJoinedRoom = (Room)evt.Params["room"];
					break;
				case SFSEvent.USER_EXIT_ROOM:
					if (LastJoinedRoom == evt.Params["room"])
					{
						LastJoinedRoom = null;
					}
					break;
			}
		}
	}
}

// Stand-in for the SmartFox client (and its server): an event with its parameters, and the listener form.
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public BaseEvent(string type, Hashtable args)
		{
			Type = type;
			Params = args ?? new Hashtable();
		}

		public string Type { get; private set; }

		/// <summary>The event's parameters; always a Hashtable.</summary>
		public IDictionary Params { get; set; }
	}
}

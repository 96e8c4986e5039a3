// Stand-in for the SmartFox client (and its server): the settings of a room to create.
namespace Sfs2X.Requests
{
	public class RoomSettings
	{
		public RoomSettings(string name)
		{
			Name = name;
			GroupId = "default";
		}

		public string Name { get; set; }
		public string Password { get; set; }
		public string GroupId { get; set; }
		public bool IsGame { get; set; }
		public int MaxUsers { get; set; }
		public int MaxSpectators { get; set; }
		public RoomEvents Events { get; set; }
	}

	public class RoomEvents
	{
		public bool AllowUserCountChange { get; set; }
		public bool AllowUserEnter { get; set; }
		public bool AllowUserExit { get; set; }
		public bool AllowUserVariablesUpdate { get; set; }
	}
}

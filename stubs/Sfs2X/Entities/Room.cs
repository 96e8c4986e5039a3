// Stand-in for the SmartFox client (and its server): a room on the server.
namespace Sfs2X.Entities
{
	/// <summary>
	/// The real Room also exposes its users, counts and variables.
	/// </summary>
	public interface Room
	{
		int Id { get; }
		string Name { get; }
		string GroupId { get; }
		bool IsGame { get; }
		bool IsJoined { get; set; }
	}

	public class SFSRoom : Room
	{
		public SFSRoom(int id, string name, string groupId, bool isGame)
		{
			Id = id;
			Name = name;
			GroupId = groupId;
			IsGame = isGame;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public string GroupId { get; private set; }
		public bool IsGame { get; private set; }
		public bool IsJoined { get; set; }

		public override string ToString()
		{
			return "[Room: " + Name + ", Id: " + Id + ", GroupId: " + GroupId + "]";
		}
	}
}

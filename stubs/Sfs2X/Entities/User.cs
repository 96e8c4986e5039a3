// Stand-in for the SmartFox client (and its server): a user connected to the server.
namespace Sfs2X.Entities
{
	public interface User
	{
		int Id { get; }
		string Name { get; }
		bool IsItMe { get; }
	}

	public class SFSUser : User
	{
		public SFSUser(int id, string name, bool isItMe)
		{
			Id = id;
			Name = name;
			IsItMe = isItMe;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public bool IsItMe { get; private set; }

		public override string ToString()
		{
			return "[User: " + Name + ", Id: " + Id + ", isItMe: " + IsItMe + "]";
		}
	}
}

// Stand-in for the SmartFox client (and its server): a typed list, the array form of ISFSObject.
namespace Sfs2X.Entities.Data
{
	public interface ISFSArray
	{
		int Size();
		object GetElementAt(int index);
		bool IsNull(int index);

		void AddNull();
		void AddBool(bool val);
		void AddByte(byte val);
		void AddShort(short val);
		void AddInt(int val);
		void AddLong(long val);
		void AddFloat(float val);
		void AddDouble(double val);
		void AddUtfString(string val);
		void AddSFSObject(ISFSObject val);
		void AddSFSArray(ISFSArray val);

		bool GetBool(int index);
		byte GetByte(int index);
		short GetShort(int index);
		int GetInt(int index);
		long GetLong(int index);
		float GetFloat(int index);
		double GetDouble(int index);
		string GetUtfString(int index);
		ISFSObject GetSFSObject(int index);
		ISFSArray GetSFSArray(int index);

		string ToJson();
	}
}

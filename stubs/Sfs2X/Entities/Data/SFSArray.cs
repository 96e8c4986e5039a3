// Stand-in for the SmartFox client (and its server): ISFSArray kept as a list of plain values.
// Number getters convert between number types.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// The real SFSArray also holds typed arrays, text and class data (AddIntArray, AddText,
	/// AddClass) and has ToBinary and NewFromBinaryData; this one has none of them.
	/// </summary>
	public class SFSArray : ISFSArray
	{
		private readonly List<object> data = new List<object>();

		public static SFSArray NewInstance()
		{
			return new SFSArray();
		}

		public static ISFSArray NewFromJsonData(string jsonStr)
		{
			return SFSJson.Read(jsonStr) as ISFSArray;
		}

		public int Size() { return data.Count; }
		public object GetElementAt(int index) { return data[index]; }
		public bool IsNull(int index) { return data[index] == null; }

		public void AddNull() { data.Add(null); }
		public void AddBool(bool val) { data.Add(val); }
		public void AddByte(byte val) { data.Add(val); }
		public void AddShort(short val) { data.Add(val); }
		public void AddInt(int val) { data.Add(val); }
		public void AddLong(long val) { data.Add(val); }
		public void AddFloat(float val) { data.Add(val); }
		public void AddDouble(double val) { data.Add(val); }
		public void AddUtfString(string val) { data.Add(val); }
		public void AddSFSObject(ISFSObject val) { data.Add(val); }
		public void AddSFSArray(ISFSArray val) { data.Add(val); }

		public bool GetBool(int index) { return Convert.ToBoolean(data[index]); }
		public byte GetByte(int index) { return Convert.ToByte(data[index]); }
		public short GetShort(int index) { return Convert.ToInt16(data[index]); }
		public int GetInt(int index) { return Convert.ToInt32(data[index]); }
		public long GetLong(int index) { return Convert.ToInt64(data[index]); }
		public float GetFloat(int index) { return Convert.ToSingle(data[index]); }
		public double GetDouble(int index) { return Convert.ToDouble(data[index]); }
		public string GetUtfString(int index) { return Convert.ToString(data[index], CultureInfo.InvariantCulture); }
		public ISFSObject GetSFSObject(int index) { return data[index] as ISFSObject; }
		public ISFSArray GetSFSArray(int index) { return data[index] as ISFSArray; }

		public string ToJson()
		{
			return SFSJson.Write(this);
		}

		public override string ToString()
		{
			return ToJson();
		}

		internal IEnumerable<object> Elements()
		{
			return data;
		}
	}
}

// Stand-in for the SmartFox client (and its server): ISFSObject kept as a dictionary of plain values.
// Number getters convert between number types; a missing key reads as 0, false or null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// The real SFSObject also stores typed arrays, text, binary and class data (PutIntArray,
	/// PutText, PutByteArray, PutClass) and has ToBinary and NewFromBinaryData; this one has none
	/// of them.
	/// </summary>
	public class SFSObject : ISFSObject
	{
		private readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static SFSObject NewInstance()
		{
			return new SFSObject();
		}

		/// <summary>Builds an object from JSON text (whole numbers become Int, or Long when too big).</summary>
		public static ISFSObject NewFromJsonData(string jsonStr)
		{
			return SFSJson.Read(jsonStr) as ISFSObject;
		}

		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public string[] GetKeys() { return data.Keys.ToArray(); }
		public int Size() { return data.Count; }
		public void RemoveElement(string key) { data.Remove(key); }
		public bool IsNull(string key) { return !data.ContainsKey(key) || data[key] == null; }

		public void PutNull(string key) { data[key] = null; }
		public void PutBool(string key, bool val) { data[key] = val; }
		public void PutByte(string key, byte val) { data[key] = val; }
		public void PutShort(string key, short val) { data[key] = val; }
		public void PutInt(string key, int val) { data[key] = val; }
		public void PutLong(string key, long val) { data[key] = val; }
		public void PutFloat(string key, float val) { data[key] = val; }
		public void PutDouble(string key, double val) { data[key] = val; }
		public void PutUtfString(string key, string val) { data[key] = val; }
		public void PutSFSObject(string key, ISFSObject val) { data[key] = val; }
		public void PutSFSArray(string key, ISFSArray val) { data[key] = val; }

		private object Get(string key)
		{
			object val;
			data.TryGetValue(key, out val);
			return val;
		}

		public bool GetBool(string key) { object v = Get(key); return v != null && Convert.ToBoolean(v); }
		public byte GetByte(string key) { object v = Get(key); return v == null ? (byte)0 : Convert.ToByte(v); }
		public short GetShort(string key) { object v = Get(key); return v == null ? (short)0 : Convert.ToInt16(v); }
		public int GetInt(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt32(v); }
		public long GetLong(string key) { object v = Get(key); return v == null ? 0L : Convert.ToInt64(v); }
		public float GetFloat(string key) { object v = Get(key); return v == null ? 0f : Convert.ToSingle(v); }
		public double GetDouble(string key) { object v = Get(key); return v == null ? 0d : Convert.ToDouble(v); }
		public string GetUtfString(string key) { object v = Get(key); return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
		public ISFSObject GetSFSObject(string key) { return Get(key) as ISFSObject; }
		public ISFSArray GetSFSArray(string key) { return Get(key) as ISFSArray; }

		public string ToJson()
		{
			return SFSJson.Write(this);
		}

		public override string ToString()
		{
			return ToJson();
		}

		internal IEnumerable<KeyValuePair<string, object>> Entries()
		{
			return data;
		}
	}
}

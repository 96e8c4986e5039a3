// Stand-in for the SmartFox client (and its server): JSON text to and from SFSObject / SFSArray,
// and the copy the in-process server hands back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// No public SmartFox class matches this helper; the real client carries SFSObject data in its
	/// own binary format, through ToBinary and NewFromBinaryData, and not as JSON.
	/// </summary>
	internal static class SFSJson
	{
		public static string Write(object value)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				{
					WriteValue(writer, value);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static void WriteValue(Utf8JsonWriter writer, object value)
		{
			if (value == null) { writer.WriteNullValue(); return; }
			if (value is string) { writer.WriteStringValue((string)value); return; }
			if (value is bool) { writer.WriteBooleanValue((bool)value); return; }
			if (value is float || value is double) { writer.WriteNumberValue(Convert.ToDouble(value)); return; }
			if (value is SFSObject)
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> entry in ((SFSObject)value).Entries())
				{
					writer.WritePropertyName(entry.Key);
					WriteValue(writer, entry.Value);
				}
				writer.WriteEndObject();
				return;
			}
			if (value is SFSArray)
			{
				writer.WriteStartArray();
				foreach (object element in ((SFSArray)value).Elements())
				{
					WriteValue(writer, element);
				}
				writer.WriteEndArray();
				return;
			}
			writer.WriteNumberValue(Convert.ToInt64(value));
		}

		public static object Read(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return ReadValue(doc.RootElement);
			}
		}

		private static object ReadValue(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					SFSObject obj = new SFSObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						Put(obj, property.Name, ReadValue(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					SFSArray arr = new SFSArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						Add(arr, ReadValue(item));
					}
					return arr;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				case JsonValueKind.Number:
					int i;
					long l;
					if (element.TryGetInt32(out i)) return i;
					if (element.TryGetInt64(out l)) return l;
					return element.GetDouble();
				default:
					return null;
			}
		}

		/// <summary>A deep copy, so the receiver's data is not the sender's object.</summary>
		public static object Copy(object value)
		{
			if (value is SFSObject)
			{
				SFSObject obj = new SFSObject();
				foreach (KeyValuePair<string, object> entry in ((SFSObject)value).Entries())
				{
					Put(obj, entry.Key, Copy(entry.Value));
				}
				return obj;
			}
			if (value is SFSArray)
			{
				SFSArray arr = new SFSArray();
				foreach (object element in ((SFSArray)value).Elements())
				{
					Add(arr, Copy(element));
				}
				return arr;
			}
			return value;
		}

		private static void Put(SFSObject obj, string key, object value)
		{
			if (value == null) obj.PutNull(key);
			else if (value is string) obj.PutUtfString(key, (string)value);
			else if (value is bool) obj.PutBool(key, (bool)value);
			else if (value is byte) obj.PutByte(key, (byte)value);
			else if (value is short) obj.PutShort(key, (short)value);
			else if (value is int) obj.PutInt(key, (int)value);
			else if (value is long) obj.PutLong(key, (long)value);
			else if (value is float) obj.PutFloat(key, (float)value);
			else if (value is double) obj.PutDouble(key, (double)value);
			else if (value is ISFSObject) obj.PutSFSObject(key, (ISFSObject)value);
			else obj.PutSFSArray(key, (ISFSArray)value);
		}

		private static void Add(SFSArray arr, object value)
		{
			if (value == null) arr.AddNull();
			else if (value is string) arr.AddUtfString((string)value);
			else if (value is bool) arr.AddBool((bool)value);
			else if (value is byte) arr.AddByte((byte)value);
			else if (value is short) arr.AddShort((short)value);
			else if (value is int) arr.AddInt((int)value);
			else if (value is long) arr.AddLong((long)value);
			else if (value is float) arr.AddFloat((float)value);
			else if (value is double) arr.AddDouble((double)value);
			else if (value is ISFSObject) arr.AddSFSObject((ISFSObject)value);
			else arr.AddSFSArray((ISFSArray)value);
		}
	}
}

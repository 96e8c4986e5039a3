/*
 * Holds a message as two Hashtables, a send part and a received part. They are filled from JSON
 * text or SmartFox objects and written back out as JSON text or an SFSObject. Parsing goes through
 * Newtonsoft JTokens, which FromToken turns into Hashtable, ArrayList, int or long, double, bool,
 * string or null. Merge then copies the top-level keys into a part. Reads go through Convert and
 * ConvertVal, which give the default on a missing key, a null value or a failed conversion. With
 * shareData both parts are the same table, so a write to either is seen through both.
 */
namespace Com.Zalsafen.Common.JSON
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Sfs2X.Entities.Data;
    using System;
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// A message: the send part (what the client sends, SendData) and the received part (the
    /// reply, RecdData). JSON objects are held as Hashtable, arrays as ArrayList; GetSend / GetRecd
    /// convert a value to the type asked for (a JSON number read as string or int, ...).
    /// </summary>
    public class JSONObject
    {
        /// <summary>
        /// Separate tables by default; the shareData constructor makes recdData point at this same
        /// table.
        /// </summary>
        private Hashtable sendData = new Hashtable();
        private Hashtable recdData = new Hashtable();

        /// <summary>
        /// The received part as it came from the socket server.
        /// </summary>
        public ISFSObject sfsRecObj;

        public JSONObject()
        {
        }

        /// <summary>
        /// shareData: the send and received parts are one table.
        /// </summary>
        public JSONObject(bool shareData)
        {
            if (shareData)
            {
                recdData = sendData;
            }
        }

        public Hashtable SendData
        {
            get { return sendData; }
            // A null assignment becomes an empty table, so later reads and writes never meet a
            // null part. A new table replaces only this part, so on a shareData object the other
            // part keeps the old table.
            set { sendData = value ?? new Hashtable(); }
        }

        public Hashtable RecdData
        {
            get { return recdData; }
            set { recdData = value ?? new Hashtable(); }
        }

        public string SendDataJosn
        {
            get { return ToJson(sendData); }
        }

        public string RecdDataJosn
        {
            get { return ToJson(recdData); }
        }

        /// <summary>
        /// The send part for the socket server.
        /// </summary>
        public ISFSObject sfsSendObj
        {
            // Built afresh from sendData on every read, so later Add calls are not reflected in an
            // SFSObject taken earlier.
            get { return ToSFSObject(sendData); }
        }

        /// <summary>
        /// Overwrites any earlier value for the key, exactly as JustAdd does.
        /// </summary>
        public void Add(object key, object val)
        {
            sendData[key] = val;
        }

        /// <summary>
        /// Sets a send value in place, replacing any earlier one.
        /// </summary>
        public void JustAdd(object key, object val)
        {
            sendData[key] = val;
        }

        public void AddRecv(object key, object val)
        {
            recdData[key] = val;
        }

        /// <summary>
        /// Removes only from the send part; on a shareData object that is also the received part.
        /// </summary>
        public void Del(object key)
        {
            sendData.Remove(key);
        }

        public bool SendHasKey(object key)
        {
            return sendData.ContainsKey(key);
        }

        public bool RecdHasKey(object key)
        {
            return recdData.ContainsKey(key);
        }

        /// <summary>
        /// Without a default, a missing key gives default(T): null for string, 0 for int.
        /// </summary>
        public T GetSend<T>(object key)
        {
            return GetSend<T>(key, default(T));
        }

        public T GetSend<T>(object key, T dftVal)
        {
            return Convert<T>(sendData, key, dftVal);
        }

        public T GetRecd<T>(object key)
        {
            return GetRecd<T>(key, default(T));
        }

        public T GetRecd<T>(object key, T dftVal)
        {
            return Convert<T>(recdData, key, dftVal);
        }

        /// <summary>
        /// A received value as text.
        /// </summary>
        public string GetObject(object key)
        {
            // A number 5 in the reply comes back as "5", and a nested table as its JSON text.
            return GetRecd<string>(key);
        }

        /// <summary>
        /// Reads a reply's JSON text into the received part; null when the text is not a JSON
        /// object.
        /// </summary>
        public JSONObject ParseRecdJosn(string json)
        {
            // ParseTable gives null for empty or invalid text, and for text whose top level is not
            // an object, such as "[1,2]". In those cases the received part is left unchanged.
            Hashtable table = ParseTable(json);
            if (table == null)
            {
                return null;
            }
            Merge(recdData, table);
            return this;
        }

        public JSONObject ParseRecdJosn(ISFSObject obj)
        {
            // sfsRecObj is kept even when its JSON then fails to parse and the method returns
            // null.
            sfsRecObj = obj;
            return ParseRecdJosn(obj.ToJson());
        }

        public JSONObject ParseSendJosn(string json)
        {
            Hashtable table = ParseTable(json);
            if (table == null)
            {
                return null;
            }
            Merge(sendData, table);
            return this;
        }

        public JSONObject ParseSendJosn(ISFSObject obj)
        {
            return ParseSendJosn(obj.ToJson());
        }

        /// <summary>
        /// A new message whose send part is the text; null when it is not a JSON object.
        /// </summary>
        public static JSONObject ParseSend(string json, bool shareData)
        {
            // For example, ParseSend("{\"a\":1}", false) gives a send part {a:1} and an empty
            // received part.
            return new JSONObject(shareData).ParseSendJosn(json);
        }

        /// <summary>
        /// A new message whose send and received parts are both the text.
        /// </summary>
        public static JSONObject ParseSendAndRec(string json)
        {
            // With shareData true the text is merged into the one shared table, so GetRecd and
            // GetSend read the same values.
            return ParseSend(json, true);
        }

        public static JSONObject Parse(string json)
        {
            return ParseSendAndRec(json);
        }

        public static JSONObject Create(string json)
        {
            return ParseSendAndRec(json);
        }

        /// <summary>
        /// The send part as the text kept in a file.
        /// </summary>
        public string ToFileString()
        {
            return SendDataJosn;
        }

        public override string ToString()
        {
            // On a shareData object both halves print the same table.
            return "send : " + SendDataJosn + ", recd : " + RecdDataJosn;
        }

        private static void Merge(Hashtable to, Hashtable from)
        {
            // With identical tables there is nothing to copy, and the loop would otherwise
            // enumerate the table it writes to.
            if (to == from)
            {
                return;
            }
            foreach (DictionaryEntry entry in from)
            {
                // Only top-level keys are copied, and they overwrite earlier values: {"b":{"x":1}}
                // merged with {"b":{"y":2}} gives {"b":{"y":2}}, not both keys.
                to[entry.Key] = entry.Value;
            }
        }

        private static string ToJson(Hashtable table)
        {
            // Converting first makes every key a string and every non-plain value text before
            // Newtonsoft serializes the result.
            return JsonConvert.SerializeObject(ToJsonData(table));
        }

        /// <summary>
        /// Tables and lists as they are; any other object that is not a plain value (a SmartFox
        /// user or room in a socket event) as its text.
        /// </summary>
        private static object ToJsonData(object val)
        {
            // Primitives cover int, long, double, float, char and the other built-in numeric
            // types; they and strings, bools and decimals pass through unchanged.
            if (val == null || val is string || val is bool || val.GetType().IsPrimitive || val is decimal)
            {
                return val;
            }
            if (val is IDictionary)
            {
                Hashtable table = new Hashtable();
                foreach (DictionaryEntry entry in (IDictionary)val)
                {
                    // Keys become their text, so an int key 1 is written as "1". If two keys have
                    // the same text, whichever is enumerated last wins.
                    table[entry.Key.ToString()] = ToJsonData(entry.Value);
                }
                return table;
            }
            if (val is IList)
            {
                ArrayList list = new ArrayList();
                foreach (object item in (IList)val)
                {
                    list.Add(ToJsonData(item));
                }
                return list;
            }
            // An enum value, for example, becomes its name.
            return val.ToString();
        }

        private static Hashtable ParseTable(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            JToken token;
            try
            {
                // An unreadable text is caught below and treated like an empty one, returning null
                // rather than throwing.
                token = JToken.Parse(json);
            }
            catch (JsonException)
            {
                return null;
            }
            // The as-cast gives null when the top level is an array or a plain value.
            return FromToken(token) as Hashtable;
        }

        private static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Hashtable table = new Hashtable();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        table[property.Name] = FromToken(property.Value);
                    }
                    return table;
                case JTokenType.Array:
                    ArrayList list = new ArrayList();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(FromToken(item));
                    }
                    return list;
                case JTokenType.Integer:
                    // Integers that fit an int are stored as int, so GetRecd<int> hits the fast
                    // path and ToSFSObject uses PutInt. For example, 3000000000 does not fit and
                    // stays long.
                    long l = token.Value<long>();
                    if (l >= int.MinValue && l <= int.MaxValue)
                    {
                        return (int)l;
                    }
                    return l;
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // Strings and any other token kind are kept as text.
                    return token.Value<string>();
            }
        }

        private static T Convert<T>(Hashtable table, object key, T dftVal)
        {
            // A null key returns the default, because Hashtable.ContainsKey throws on null.
            if (key == null || !table.ContainsKey(key))
            {
                return dftVal;
            }
            return ConvertVal<T>(table[key], dftVal);
        }

        /// <summary>
        /// A value as T: numbers and text convert both ways ("5" as int, 5 as string); a value that
        /// does not convert gives dftVal.
        /// </summary>
        public static T ConvertVal<T>(object val, T dftVal)
        {
            // A JSON null stored under the key also gives the default, not default(T).
            if (val == null)
            {
                return dftVal;
            }
            // A stored value already of type T is returned as is, such as an int read as int.
            if (val is T)
            {
                return (T)val;
            }
            Type type = typeof(T);
            try
            {
                if (type == typeof(string))
                {
                    // A bool is written in lower case; plain bool.ToString would give "True".
                    if (val is bool)
                    {
                        return (T)(object)((bool)val ? "true" : "false");
                    }
                    if (val is IConvertible)
                    {
                        // The invariant culture keeps 1.5 as "1.5" whatever the device's locale; a
                        // table or list falls through to JSON text.
                        return (T)(object)((IConvertible)val).ToString(CultureInfo.InvariantCulture);
                    }
                    return (T)(object)JsonConvert.SerializeObject(ToJsonData(val));
                }
                // For a nullable target such as int?, the conversion is made to int and the boxed
                // result casts to int?.
                Type target = Nullable.GetUnderlyingType(type) ?? type;
                if (target.IsEnum)
                {
                    // Enums are read from their number; "2" converts, but a name such as "EN_US"
                    // fails ToInt32 and gives the default through the catch.
                    return (T)System.Enum.ToObject(target, System.Convert.ToInt32(val, CultureInfo.InvariantCulture));
                }
                if (target == typeof(bool) && val is string)
                {
                    string s = (string)val;
                    // Only "1" and "true" in any case give true; any other text, such as "yes",
                    // gives false rather than the default.
                    return (T)(object)(s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase));
                }
                // Empty text gives the default instead of reaching a parse that would throw.
                if (val is string && ((string)val).Length == 0)
                {
                    return dftVal;
                }
                if (val is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    // ChangeType on the string would call int.Parse, which rejects "3.0"; parsing
                    // as decimal first accepts it and then converts to the integral type.
                    if (val is string && IsIntegral(target))
                    {
                        // "3.0" read as int
                        return (T)System.Convert.ChangeType(decimal.Parse((string)val, NumberStyles.Float, CultureInfo.InvariantCulture), target, CultureInfo.InvariantCulture);
                    }
                    // Converts between IConvertible types, such as double 2.0 to int 2. A value
                    // out of the target's range throws, and the catch turns that into the default.
                    return (T)System.Convert.ChangeType(val, target, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
            }
            // Also reached when the target is not IConvertible, such as a Hashtable asked for as
            // an ArrayList.
            return dftVal;
        }

        private static bool IsIntegral(Type type)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte);
        }

        /// <summary>
        /// Nesting is kept only for Hashtable values; an ArrayList, a short, a decimal or any other
        /// type not listed goes in as its ToString text.
        /// </summary>
        private static ISFSObject ToSFSObject(Hashtable table)
        {
            ISFSObject obj = new SFSObject();
            foreach (DictionaryEntry entry in table)
            {
                // Keys become their text, as in ToJsonData.
                string key = entry.Key.ToString();
                object val = entry.Value;
                if (val == null)
                {
                    obj.PutNull(key);
                }
                else if (val is string)
                {
                    obj.PutUtfString(key, (string)val);
                }
                else if (val is int)
                {
                    obj.PutInt(key, (int)val);
                }
                else if (val is long)
                {
                    obj.PutLong(key, (long)val);
                }
                else if (val is float)
                {
                    obj.PutFloat(key, (float)val);
                }
                else if (val is double)
                {
                    obj.PutDouble(key, (double)val);
                }
                else if (val is bool)
                {
                    obj.PutBool(key, (bool)val);
                }
                else if (val is byte)
                {
                    obj.PutByte(key, (byte)val);
                }
                else if (val is Hashtable)
                {
                    obj.PutSFSObject(key, ToSFSObject((Hashtable)val));
                }
                else
                {
                    obj.PutUtfString(key, val.ToString());
                }
            }
            return obj;
        }
    }
}

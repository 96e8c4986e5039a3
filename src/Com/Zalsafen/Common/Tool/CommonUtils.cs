namespace Com.Zalsafen.Common.Tool
{
    using Com.Zalsafen.Common.JSON;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Small helpers on text, tables and dates; the ones on string and Hashtable also read as
    /// extension methods (content.IsEmpty(), table.GetVal&lt;string&gt;("key")).
    /// </summary>
    public static class CommonUtils
    {
        private static Random random = new Random();

        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// An account name: letters, digits and underscores only.
        /// </summary>
        public static bool IsAccount(string str)
        {
            if (IsEmpty(str))
            {
                return false;
            }
            foreach (char c in str)
            {
                if (!(c < 128 && (char.IsLetterOrDigit(c) || c == '_')))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The number in the text, 0 when there is none.
        /// </summary>
        public static int ParseInt(string str)
        {
            int val;
            int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out val);
            return val;
        }

        /// <summary>
        /// A table's value as T (as JSONObject.GetRecd converts it); dftVal when the table or key is
        /// missing.
        /// </summary>
        public static T GetVal<T>(this Hashtable table, string key)
        {
            return GetVal<T>(table, key, default(T));
        }

        public static T GetVal<T>(this Hashtable table, string key, T dftVal)
        {
            if (table == null || key == null || !table.ContainsKey(key))
            {
                return dftVal;
            }
            return JSONObject.ConvertVal<T>(table[key], dftVal);
        }

        public static string Base64Encode(this string str)
        {
            if (str == null)
            {
                return string.Empty;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// The UTF-8 text of Base64; text that is not Base64 gives an empty string.
        /// </summary>
        public static string Base64Decode(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(str));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        public static string URLEncode(this string str)
        {
            return str == null ? string.Empty : Uri.EscapeDataString(str);
        }

        public static string URLDecode(this string str)
        {
            if (str == null)
            {
                return null;
            }
            return Uri.UnescapeDataString(str.Replace('+', ' '));
        }

        /// <summary>
        /// string.Format of the format with the args.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static string BuildString(params object[] param)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object obj in param)
            {
                sb.Append(obj);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A random int in [0, max).
        /// </summary>
        public static int GetRandomInt(int max)
        {
            return GetRandomInt(0, max);
        }

        /// <summary>
        /// A random int in [min, max).
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            lock (random)
            {
                return random.Next(min, max);
            }
        }

        /// <summary>
        /// A random float in [min, max).
        /// </summary>
        public static float GetRandom(float min, float max)
        {
            lock (random)
            {
                return min + (float)random.NextDouble() * (max - min);
            }
        }

        /// <summary>
        /// The components of T on the transform and on all below it.
        /// </summary>
        public static System.Collections.Generic.List<T> FindCompentInChildren<T>(this UnityEngine.Transform tf) where T : UnityEngine.Component
        {
            return new System.Collections.Generic.List<T>(tf.GetComponentsInChildren<T>(true));
        }

        /// <summary>
        /// The date in the text ("yyyy-MM-dd HH:mm:ss" and the like); DateTime.MinValue when there is
        /// none.
        /// </summary>
        public static DateTime DateParse(string str)
        {
            DateTime date;
            if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.MinValue;
        }

        public static string GetFormatDate(DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The parts of the text between the separators; an empty or null text gives no parts.
        /// </summary>
        public static string[] Split(string str, char separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }
            return str.Split(separator);
        }

        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string Md5(string str)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(str ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// Both times fall on the same calendar day.
        /// </summary>
        public static bool IsSameDay(DateTime a, DateTime b)
        {
            return a.Date == b.Date;
        }
    }
}

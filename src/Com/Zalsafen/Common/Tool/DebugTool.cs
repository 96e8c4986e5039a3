/*
 * Static logging wrappers around Unity's Debug. Each call joins all its arguments, with no
 * separator, into one message for the matching log level.
 */
namespace Com.Zalsafen.Common.Tool
{
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Logging: the arguments are joined into one message for Unity's log.
    /// </summary>
    public class DebugTool
    {
        public static bool isDebugBuild;

        public static void Init()
        {
            // A cached copy of Unity's flag; it stays false until Init is called.
            isDebugBuild = Debug.isDebugBuild;
        }

        public static void Log(params object[] param)
        {
            Debug.Log(Join(param));
        }

        public static void LogWarning(params object[] param)
        {
            Debug.LogWarning(Join(param));
        }

        public static void LogError(params object[] param)
        {
            Debug.LogError(Join(param));
        }

        private static string Join(object[] param)
        {
            if (param == null)
            {
                // A null passed as the whole argument array logs "null".
                return "null";
            }
            StringBuilder sb = new StringBuilder();
            foreach (object obj in param)
            {
                // Null items print as "null", and nothing is put between items, so callers add
                // their own spaces, e.g. LogWarning("a : ", x).
                sb.Append(obj == null ? "null" : obj.ToString());
            }
            return sb.ToString();
        }
    }
}

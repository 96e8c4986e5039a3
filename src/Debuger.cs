using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the engine's log messages to a file in the log folder (Global.HandleLog, debug builds
/// only); Exit closes the file.
/// </summary>
public class Debuger
{
    private const string LOG_FILE_NAME = "log.txt";

    private static StreamWriter writer;

    private static readonly object locker = new object();

    /// <summary>
    /// Appends one message with its time and type; the file is opened on the first message once
    /// the log folder is known.
    /// </summary>
    public static void WriteLog(string logPath, LogType type, string log)
    {
        lock (locker)
        {
            if (writer == null)
            {
                // Messages logged before the folder is set up are not written.
                if (string.IsNullOrEmpty(logPath))
                {
                    return;
                }
                Directory.CreateDirectory(logPath);
                writer = new StreamWriter(Path.Combine(logPath, LOG_FILE_NAME), true);
                writer.AutoFlush = true;
            }
            writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + type + "] " + log);
        }
    }

    public static void Exit()
    {
        lock (locker)
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }
    }
}

/*
 * Keeps a path and a pending byte array for each key. AddFile records where the key's file lives
 * and SetVal holds the bytes in memory. Close writes those bytes out and drops them. Nothing
 * reaches disk before Close, and the key needs a path from AddFile by then.
 */
using System.Collections.Generic;
using System.IO;

namespace Com.Zalsafen.Common.Manager
{
    /// <summary>
    /// Plain binary files by key, beside FileMgr's JSON files: the bytes are kept until Close writes
    /// them to the file's path.
    /// </summary>
    public class SimpleFileMgr
    {
        private static SimpleFileMgr _i;
        private Dictionary<string, string> filePathDict = new Dictionary<string, string>();
        private Dictionary<string, byte[]> valDict = new Dictionary<string, byte[]>();

        public static SimpleFileMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new SimpleFileMgr();
                }
                return _i;
            }
        }

        public void AddFile(string key, string filePath, bool appedFileVer)
        {
            // With the version flag the file version is appended, e.g. "data/a.bin" and fileVer 3
            // give "data/a.bin_3".
            this.filePathDict[key] = !appedFileVer ? filePath : (filePath + "_" + FileMgr.fileVer);
        }

        public void SetVal(string key, byte[] val)
        {
            this.valDict[key] = val;
        }

        public void Close(string key)
        {
            byte[] val;
            // A key with no bytes set, or already closed, writes nothing.
            if (!this.valDict.TryGetValue(key, out val))
            {
                return;
            }
            string path = this.GetFile(key);
            // The parent folders are created first, so a path in a new folder can be written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, val);
            // The bytes are dropped after writing, so a second Close without a new SetVal does
            // nothing.
            this.valDict.Remove(key);
        }

        public string GetFile(string key)
        {
            string path;
            return this.filePathDict.TryGetValue(key, out path) ? path : null;
        }
    }
}

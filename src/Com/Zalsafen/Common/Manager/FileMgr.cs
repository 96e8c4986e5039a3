/*
 * Maps string keys to file paths, and to the FileOpt that keeps each file open, through the
 * singleton i. A key is registered with AddFile, and its file is opened only on the first read or
 * write. GetVal, AddVal and Clear on an unregistered key do nothing or return the default. Close,
 * Remove and LogoutGC release open files at widening scope.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.JSON;
    using System;
    using System.Collections.Generic;

    public class FileMgr
    {
        private static FileMgr _i;
        private Dictionary<string, FileOpt> fileOptDict = new Dictionary<string, FileOpt>();
        private Dictionary<string, string> filePathDict = new Dictionary<string, string>();
        /// <summary>
        /// Appended to registered paths by default, so files written under one value are not read
        /// under another.
        /// </summary>
        public static int fileVer = 1;

        private FileMgr()
        {
        }

        public void AddFile(string key, string filePath)
        {
            this.AddFile(key, filePath, true);
        }

        public void AddFile(string key, string filePath, bool appedFileVer)
        {
            // Re-registering a key only replaces its path. A FileOpt already open for that key
            // keeps serving it until Close, Remove or LogoutGC drops it.
            this.filePathDict[key] = !appedFileVer ? filePath : (filePath + "_" + fileVer);
        }

        public void AddVal(string fileKey, string valKey, object val)
        {
            FileOpt fileOpt = this.GetFileOpt(fileKey);
            if (fileOpt != null)
            {
                // A null value deletes the key from the file instead of storing null.
                if (val == null)
                {
                    fileOpt.DelVal(valKey);
                }
                else
                {
                    fileOpt.AddVal(valKey, val);
                }
            }
        }

        public void Clear(string key)
        {
            FileOpt fileOpt = this.GetFileOpt(key);
            if (fileOpt != null)
            {
                fileOpt.Clear();
            }
        }

        public void Close(string key)
        {
            FileOpt fileOpt = this.GetFileOpt(key);
            if (fileOpt != null)
            {
                fileOpt.GC();
                // The path stays registered: the next read or write opens the file again.
                this.fileOptDict.Remove(key);
            }
        }

        public string GetFile(string key)
        {
            if (this.filePathDict.ContainsKey(key))
            {
                return this.filePathDict[key];
            }
            return null;
        }

        private FileOpt GetFileOpt(string key)
        {
            if (!this.filePathDict.ContainsKey(key))
            {
                return null;
            }
            if (this.fileOptDict.ContainsKey(key))
            {
                return this.fileOptDict[key];
            }
            string filePath = this.filePathDict[key];
            FileOpt fileOpt = FileOpt.NewInstance();
            fileOpt.Init(filePath);
            // A FileOpt that failed to open, such as one for a path without '/', is returned but
            // not cached, so the next call tries to open it again.
            if (fileOpt.inited)
            {
                this.fileOptDict[key] = fileOpt;
            }
            return fileOpt;
        }

        public T GetVal<T>(string fileKey, string valKey)
        {
            return this.GetVal<T>(fileKey, valKey, default(T));
        }

        public T GetVal<T>(string fileKey, string valKey, T dftVal)
        {
            FileOpt fileOpt = this.GetFileOpt(fileKey);
            if (fileOpt == null)
            {
                return dftVal;
            }
            return fileOpt.GetVal<T>(valKey, dftVal);
        }

        private void Init()
        {
        }

        /// <summary>
        /// Closes every open file and also forgets every registered path, so each key must be added
        /// with AddFile again before use.
        /// </summary>
        public void LogoutGC()
        {
            foreach (FileOpt opt in this.fileOptDict.Values)
            {
                opt.GC();
            }
            this.filePathDict.Clear();
            this.fileOptDict.Clear();
        }

        public void Remove(string key)
        {
            if (this.filePathDict.ContainsKey(key))
            {
                this.filePathDict.Remove(key);
                if (this.fileOptDict.ContainsKey(key))
                {
                    this.fileOptDict[key].GC();
                    this.fileOptDict.Remove(key);
                }
            }
        }

        /// <summary>
        /// Created on first access; the private constructor keeps this the only instance.
        /// </summary>
        public static FileMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new FileMgr();
                    _i.Init();
                }
                return _i;
            }
        }
    }
}

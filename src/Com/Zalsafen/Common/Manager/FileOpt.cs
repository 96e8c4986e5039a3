/*
 * Keeps one JSON-object file open for reading and writing and mirrors it in memory. Init opens or
 * creates the file, loads its text as JSON and marks the object inited. Reads then come from
 * memory, and each AddVal, DelVal or Clear saves the whole object back at once. GC closes the
 * writer, reader and stream.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using System;
    using System.IO;

    public class FileOpt
    {
        private StreamWriter sw;
        public bool inited;
        private FileStream fs;
        private StreamReader sr;
        private JSONObject json;
        private string _path;

        private FileOpt()
        {
        }

        private void CreateParentDirect(string direct)
        {
            // Creates missing ancestors first, so directories are made from the top down; a top
            // folder (no '/' before its name) has none.
            if (direct.LastIndexOf('/') > 0)
            {
                string path = direct.Substring(0, direct.LastIndexOf('/'));
                if (!Directory.Exists(path))
                {
                    this.CreateParentDirect(path);
                }
            }
            Directory.CreateDirectory(direct);
        }

        public void DelVal(string key)
        {
            // json is set only by a successful Init, so before that, or after a failed one,
            // changes are dropped.
            if (this.json != null)
            {
                this.json.Del(key);
                this.Save();
            }
        }

        public void AddVal(string key, object val)
        {
            if (this.json != null)
            {
                this.json.Add(key, val);
                this.Save();
            }
        }
        //清空
        public void Clear()
        {
            // Only an opened file is emptied: its content is replaced by a new empty JSONObject
            // and saved.
            if (this.inited)
            {
                this.json = new JSONObject();
                this.Save();
            }
        }
        //关闭
        public void GC()
        {
            if (this.sw != null)
            {
                this.sw.Close();
            }
            if (this.sr != null)
            {
                this.sr.Close();
            }
            if (this.fs != null)
            {
                this.fs.Close();
            }
        }

        public T GetVal<T>(string key)
        {
            return this.GetVal<T>(key, default(T));
        }

        public T GetVal<T>(string key, T dftVal)
        {
            // Returns dftVal when the file was never opened.
            if (this.json == null)
            {
                return dftVal;
            }
            return this.json.GetSend<T>(key, dftVal);
        }

        /// <summary>
        /// Only a path containing '/' is opened. Otherwise inited stays false and json stays null,
        /// so reads return the default and AddVal, DelVal and Clear do nothing.
        /// </summary>
        public void Init(string filePath)
        {
            DebugTool.Log(new object[] { "[FileOpt.Init] file path = " + filePath });
            this._path = filePath;
            string s = string.Empty;
            // LastIndexOf is -1 only when the path has no '/', the one case that leaves the object
            // unopened.
            if (this._path.LastIndexOf('/') >= 0)
            {
                string path = this._path.Substring(0, this._path.LastIndexOf('/'));
                if (!Directory.Exists(path))
                {
                    this.CreateParentDirect(path);
                }
                // OpenOrCreate with ReadWrite lets a first run start from a new empty file, and
                // the reader and writer share this one stream.
                this.fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                this.sr = new StreamReader(this.fs);
                this.sw = new StreamWriter(this.fs);
                s = this.sr.ReadToEnd();
                if (!CommonUtils.IsEmpty(s))
                {
                    DebugTool.Log(new object[] { "[FileOpt.Load] data : " + s });
                    this.json = JSONObject.ParseSend(s, false);
                }
                // An empty file, or a null parse result, starts as an empty object, so later
                // writes have something to add to.
                if (this.json == null)
                {
                    this.json = new JSONObject(false);
                }
                this.inited = true;
            }
        }

        private void Save()
        {
            string str = this.json.ToFileString();
            DebugTool.Log(new object[] { "[FileOpt.Save] data : " + str });
            // Cutting the stream to zero length also moves its position to the start, so the new
            // text replaces the file instead of following the old content.
            this.fs.SetLength(0L);
            this.sw.Write(str);
            // Flush pushes the writer's buffer into the stream; without it, nothing may reach the
            // file until the writer is closed.
            this.sw.Flush();
        }

        public static FileOpt NewInstance()
        {
            return new FileOpt();
        }

        public string path
        {
            get
            {
                return this._path;
            }
        }
    }
}

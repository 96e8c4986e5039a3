namespace Com.Zalsafen.Common.Tool
{
    using UnityEngine;

    /// <summary>
    /// Unity helpers: resources (a string is the text of a text asset, a GameObject a new copy of
    /// the prefab) and the player preferences.
    /// </summary>
    public class UnityTools
    {
        /// <summary>
        /// Resources downloaded at run time (SetResouces), by their relative path; GetResources gives
        /// them before the built-in ones.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, object> downloaded = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// A copy of the object in the scene (Object.Instantiate); none for none.
        /// </summary>
        public static T Inst<T>(T original) where T : Object
        {
            if (original == null)
            {
                return null;
            }
            return Object.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }

        public static void SetResouces(string path, object obj)
        {
            lock (downloaded)
            {
                downloaded[path] = obj;
            }
        }

        public static T GetResources<T>(string path)
        {
            lock (downloaded)
            {
                object obj;
                if (downloaded.TryGetValue(path, out obj) && obj is T)
                {
                    return (T)obj;
                }
            }
            if (typeof(T) == typeof(string))
            {
                TextAsset text = Resources.Load<TextAsset>(path);
                if (text == null)
                {
                    DebugTool.LogWarning("[UnityTools.GetResources] no text : ", path);
                    return default(T);
                }
                return (T)(object)text.text;
            }
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                if (prefab == null)
                {
                    return default(T);
                }
                return (T)(object)Object.Instantiate(prefab);
            }
            return (T)(object)Resources.Load(path, typeof(T));
        }

        /// <summary>
        /// GetResources with the flag the callers pass: true for a resource that a resource update
        /// may have brought; GetResources looks among those first in any case.
        /// </summary>
        public static T GetResources<T>(string path, bool isUpdRes)
        {
            return GetResources<T>(path);
        }

        public static void GetRes<T>(string path, string name, ResCallback callback)
        {
            GetRes<T>(path, name, callback, null, false);
        }

        /// <summary>
        /// GetRes of a resource that comes in versions (a player's picture): ver is the one wanted;
        /// every resource is at hand here, so the one there is given.
        /// </summary>
        public static void GetRes<T>(string path, string name, int ver, ResCallback callback, object param)
        {
            GetRes<T>(path, name, callback, param, false);
        }

        public static void GetRes<T>(string path, string name, ResCallback callback, object param)
        {
            GetRes<T>(path, name, callback, param, false);
        }

        /// <summary>
        /// Loads a resource (GetResources) and hands it to the callback with its path, its name and
        /// param; a resource that is not there is handed over as null. Every resource is at hand
        /// here, so the callback runs at once.
        /// </summary>
        public static void GetRes<T>(string path, string name, ResCallback callback, object param, bool isUpdRes)
        {
            T obj = GetResources<T>(path);
            if (callback != null)
            {
                callback(path, name, obj, param);
            }
        }

        /// <summary>
        /// A GetRes callback that shows a loaded texture on the UITexture given as param.
        /// </summary>
        public static void TextureCallBack(string path, string name, object obj, object param)
        {
            UITexture texture = param as UITexture;
            if (texture != null && obj != null)
            {
                texture.mainTexture = obj as Texture;
            }
        }

        /// <summary>
        /// Shows or hides the object of the transform (none: nothing happens).
        /// </summary>
        public static void SetActive(bool active, Transform tf)
        {
            if (tf != null)
            {
                tf.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Shows or hides the objects (none: skipped).
        /// </summary>
        public static void SetActive(bool active, params GameObject[] gos)
        {
            foreach (GameObject go in gos)
            {
                if (go != null)
                {
                    go.SetActive(active);
                }
            }
        }

        /// <summary>
        /// Whether the object is shown in the scene (it and its parents active).
        /// </summary>
        public static bool IsActive(GameObject go)
        {
            return go != null && go.activeInHierarchy;
        }

        public static bool HasPlayerPrefs(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetPlayerPrefsInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static float GetPlayerPrefsFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }

        public static string GetPlayerPrefsString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static void SetPlayerPrefsInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
            PlayerPrefs.Save();
        }

        public static void SetPlayerPrefsFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(key, val);
            PlayerPrefs.Save();
        }

        public static void SetPlayerPrefsStr(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
            PlayerPrefs.Save();
        }

        public static void DelPlayerPrefs(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A resource for a DownLoadCallBack: a web address (http...) is downloaded (kept under the
        /// writable folder), any other path is a resource (GetResources) handed over at once. The
        /// callback's data holds the T as obj (null when there is none) and param.
        /// </summary>
        public static void GetRes<T>(string path, Com.Zalsafen.Common.Data.DownLoadCallBack callback, object param, bool isUpdRes)
        {
            if (path != null && path.StartsWith("http"))
            {
                string fileName = Com.Zalsafen.Common.Plat.YxPlat.rwPath + "download/" + System.IO.Path.GetFileName(new System.Uri(path).AbsolutePath);
                Download<T>(path, fileName, callback, param);
                return;
            }
            Com.Zalsafen.Common.Data.DownLoadData data = new Com.Zalsafen.Common.Data.DownLoadData();
            data.nativeRelativeURL = path;
            data.param = param;
            data.obj = GetResources<T>(path);
            if (callback != null)
            {
                callback(data);
            }
        }

        /// <summary>
        /// The file at path on the download server in its version ver, kept at the same path under
        /// the writable folder; the callback's data holds it as a T (null when it could not be had).
        /// </summary>
        public static void GetWWW<T>(string path, int ver, Com.Zalsafen.Common.Data.DownLoadCallBack callback)
        {
            YxClient client = Com.Zalsafen.Common.Plat.YxPlat.yxClient;
            Download<T>(client.yxCfgData.downServer + path + "?ver=" + ver, Com.Zalsafen.Common.Plat.YxPlat.rwPath + path, callback, null);
        }

        private static void Download<T>(string url, string fileName, Com.Zalsafen.Common.Data.DownLoadCallBack callback, object param)
        {
            Com.Zalsafen.Common.Data.DownLoadData data = new Com.Zalsafen.Common.Data.DownLoadData();
            data.nativeRelativeURL = fileName;
            data.param = param;
            Com.Zalsafen.Common.Plat.YxPlat.yxClient.httpManager.DownloadFile(url, fileName, delegate(Com.Zalsafen.Common.Data.DownLoadData loaded)
            {
                byte[] bytes = loaded.obj as byte[];
                loaded.obj = null;
                if (bytes != null)
                {
                    if (typeof(T) == typeof(string))
                    {
                        loaded.obj = System.Text.Encoding.UTF8.GetString(bytes);
                    }
                    else if (typeof(Texture).IsAssignableFrom(typeof(T)))
                    {
                        // The picture's pixels are not decoded here: a texture stands for it.
                        loaded.obj = new Texture2D(1, 1);
                    }
                    else if (typeof(T) == typeof(byte[]))
                    {
                        loaded.obj = bytes;
                    }
                }
                if (callback != null)
                {
                    callback(loaded);
                }
            }, data);
        }
    }
}

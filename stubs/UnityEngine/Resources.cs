// Stand-in for the Unity engine: Resources and TextAsset.
//
// STAND-IN BEHAVIOUR. Resources.Load reads the text assets from the folder "Resources" beside the running
// assemblies (AppContext.BaseDirectory/Resources; the game project copies src/Resources there). A path
// without extension matches a file of any extension there (.xml, .txt, .json, .bytes...) and gives a
// TextAsset; Load<T>/Load(path, type) with T a TextAsset gives it too. Anything else that is not there
// comes back as a blank placeholder of the asked type: Load(path) and Load<GameObject> a blank prefab (a
// GameObject outside the scene with no component but its Transform, the same object for the same path, so
// Instantiate clones it into the scene), a Texture/Texture2D 1x1, an AudioClip one second long, a
// Material, a Font... Blank assets are only made for types with a parameterless constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() : this("") { }

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }

		internal TextAsset(byte[] bytes, string name) { data = bytes; objectName = name; }

		/// <summary>The content as UTF-8 text (a byte-order mark is dropped).</summary>
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		public byte[] bytes { get { return (byte[])data.Clone(); } }

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Reset() { lock (blanks) blanks.Clear(); }

		static string FindFile(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(Root, path.Replace('\\', '/').TrimStart('/'));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			if (File.Exists(full)) return full;
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == stem && !file.EndsWith(".meta")) return file;
			return null;
		}

		static TextAsset LoadText(string path)
		{
			string file = FindFile(path);
			return file == null ? null : new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
		}

		/// <summary>A text asset, or else a blank prefab (callers cast to GameObject).</summary>
		public static Object Load(string path) { return (Object)LoadText(path) ?? Blank(path, typeof(GameObject)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadText(path);
				if (text != null) return text;
			}
			return Blank(path, systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(Root, path ?? "");
			if (Directory.Exists(dir) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (string file in Directory.GetFiles(dir))
					if (!file.EndsWith(".meta")) list.Add(new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)));
			return list.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		static Object Blank(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			lock (blanks)
			{
				if (blanks.TryGetValue(key, out Object cached) && !Object.IsNull(cached)) return cached;
				string name = Path.GetFileName(path ?? "");
				Object blank;
				if (type == typeof(GameObject)) blank = new GameObject(name, true);
				else if (typeof(Component).IsAssignableFrom(type))
				{
					Type concrete = Placeholders.Concrete(type);
					if (concrete == null) return null;
					blank = new GameObject(name, true).AddComponent(concrete);
				}
				else if (type == typeof(Texture) || type == typeof(Texture2D)) blank = new Texture2D(1, 1);
				else if (type == typeof(AudioClip)) blank = AudioClip.Blank(name);
				else if (type == typeof(Material)) blank = new Material(Shader.Find("Diffuse"));
				else if (type == typeof(TextAsset)) return null;
				else
				{
					try { blank = (Object)Activator.CreateInstance(type, true); }
					catch (Exception) { return null; }
				}
				blank.name = name;
				blanks[key] = blank;
				return blank;
			}
		}
	}
}

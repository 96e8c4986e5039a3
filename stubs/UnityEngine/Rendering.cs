// Stand-in for the Unity engine: renderers, materials, shaders, textures, fonts, cameras, particles,
// legacy animation and gizmos. Nothing is drawn; these keep the values the game sets and reads. A camera
// projects between screen, viewport and world space (perspective or orthographic) so taps can be ray-cast.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderer, Material and Texture2D keep what the game stores in plain fields, a property
	/// dictionary and a pixel array. Camera converts screen to viewport through its pixel rectangle
	/// and viewport to world through field of view or orthographic size, which feeds
	/// ScreenPointToRay. Animation tracks one playing state against game time.
	/// </summary>
	public class Renderer : Component
	{
		Material[] mats;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// True whenever the renderer is enabled and its object active, while Unity's isVisible
		/// means some camera currently renders it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }

		/// <summary>A blank renderer holds two blank materials (the game reads materials[1] of prefab renderers).</summary>
		Material[] Mats
		{
			get
			{
				if (mats == null) mats = new[] { new Material(Shader.Find("Diffuse")) { name = "Default-Material" }, new Material(Shader.Find("Diffuse")) { name = "Default-Material" } };
				return mats;
			}
		}

		public Material material
		{
			get { return Mats.Length > 0 ? Mats[0] : null; }
			set { if (Mats.Length == 0) mats = new[] { value }; else Mats[0] = value; }
		}

		/// <summary>
		/// material and sharedMaterial are one object here, whereas Unity's material getter gives
		/// the renderer its own copy on first use.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }

		/// <summary>A copy of the array of this renderer's materials.</summary>
		public Material[] materials { get { return (Material[])Mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }

		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }

		/// <summary>A unit box at the transform, scaled by it.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public bool updateWhenOffscreen { get; set; }
	}

	public class Shader : Object
	{
		Shader(string name) { objectName = name; }

		public int renderQueue { get; set; } = 2000;
		public bool isSupported { get { return true; } }

		/// <summary>Any name gives a shader of that name (shaders are not written).</summary>
		public static Shader Find(string name) { return new Shader(name); }

		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; objectName = shader != null ? shader.name : ""; }

		public Material(Material source)
		{
			shader = source.shader;
			objectName = source.name;
			renderQueue = source.renderQueue;
			foreach (var p in source.properties) properties[p.Key] = p.Value;
		}

		/// <summary>
		/// The source string is ignored and a Diffuse shader is used, where Unity built the
		/// material from that shader source.
		/// </summary>
		public Material(string contents) { objectName = ""; shader = Shader.Find("Diffuse"); }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { properties["_MainTex_ST_Offset"] = value; } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { properties["_MainTex_ST_Scale"] = value; } }

		T Get<T>(string name, T fallback) { return properties.TryGetValue(name, out object v) && v is T t ? t : fallback; }

		/// <summary>
		/// True only for properties set on this material, whereas Unity asks whether the shader
		/// declares the property.
		/// </summary>
		public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { properties[propertyName] = (float)value; }
		public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetVector(string propertyName, Vector4 value) { properties[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_ST_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_Offset", Vector2.zero); }
		public void CopyPropertiesFromMaterial(Material mat) { foreach (var p in mat.properties) properties[p.Key] = p.Value; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }

	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		internal int widthValue = 1, heightValue = 1;

		public virtual int width { get { return widthValue; } set { widthValue = value; } }
		public virtual int height { get { return heightValue; } set { heightValue = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
	}

	/// <summary>A texture with pixels kept in memory (blank textures are transparent black).</summary>
	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			widthValue = Math.Max(1, width);
			heightValue = Math.Max(1, height);
			this.format = format;
			// A texture without mipmaps reports 0 here, where Unity reports 1.
			mipmapCount = mipmap ? 1 : 0;
			pixels = new Color32[widthValue * heightValue];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }

		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = new Color32(255, 255, 255, 255); return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = new Color32(0, 0, 0, 255); return t; } }

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % widthValue) + widthValue) % widthValue;
				y = ((y % heightValue) + heightValue) % heightValue;
			}
			else
			{
				x = Mathf.Clamp(x, 0, widthValue - 1);
				y = Mathf.Clamp(y, 0, heightValue - 1);
			}
			return y * widthValue + x;
		}

		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < widthValue && y < heightValue) pixels[y * widthValue + x] = color; }
		/// <summary>
		/// Takes the pixel at the rounded-down coordinates with no filtering, where Unity blends
		/// the four nearest pixels.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * widthValue), (int)(v * heightValue)); }

		public Color[] GetPixels()
		{
			Color[] result = new Color[pixels.Length];
			for (int i = 0; i < pixels.Length; i++) result[i] = pixels[i];
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i];
		}

		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		/// <summary>
		/// Apply does nothing because the pixels live only in this array, while Unity uploads them
		/// to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			widthValue = Math.Max(1, width);
			heightValue = Math.Max(1, height);
			pixels = new Color32[widthValue * heightValue];
			return true;
		}

		public override int width { get { return widthValue; } set { } }
		public override int height { get { return heightValue; } set { } }
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { objectName = name; }

		public Material material { get; set; }
		public bool dynamic { get { return true; } }
		public string[] fontNames { get; set; } = new string[0];
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		float? aspectValue;

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float aspect { get { return aspectValue ?? (float)pixelWidth / Math.Max(1, pixelHeight); } set { aspectValue = value; } }
		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		/// <summary>The first enabled camera tagged MainCamera. Scenes are not written, so when there is none a
		/// blank one is made: a root object "Main Camera" at the origin looking along +z.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				// Unity returns null when no enabled MainCamera exists.
				GameObject blank = new GameObject("Main Camera");
				blank.tag = "MainCamera";
				return blank.AddComponent<Camera>();
			}
		}

		public static Camera current { get { return null; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Engine.Objects)
					if (go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) list.Add(c);
				return list.ToArray();
			}
		}

		public static int allCamerasCount { get { return allCameras.Length; } }

		public void Render() { }

		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z; }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * w, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z), w = h * aspect;
			if (Math.Abs(h) < 1e-9f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / w + 1f) / 2f, (local.y / h + 1f) / 2f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public class ParticleSystem : Component
	{
		bool playing, paused;

		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public bool loop { get; set; } = true;
		/// <summary>
		/// Only stored: a system starts stopped until Play is called, whereas Unity starts it on
		/// awake when this is set.
		/// </summary>
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startRotation { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float gravityModifier { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		public int particleCount { get { return 0; } }
		public float time { get; set; }
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; paused = false; if (withChildren) ForChildren(p => { p.playing = true; p.paused = false; }); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; paused = false; if (withChildren) ForChildren(p => { p.playing = false; p.paused = false; }); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { paused = true; if (withChildren) ForChildren(p => p.paused = true); }
		/// <summary>
		/// No particles exist, so Emit, Simulate and Clear do nothing and particleCount stays 0,
		/// unlike Unity.
		/// </summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool withChildren) { return playing; }

		void ForChildren(Action<ParticleSystem> action)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) action(p);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minEmission { get; set; } = 10f;
		public float maxEmission { get; set; } = 10f;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public int particleCount { get { return 0; } }

		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}

	public class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float weight { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	/// <summary>Legacy animation: nothing moves; a clip "plays" for its length in game time (a blank clip is
	/// one second long; a looping one plays until stopped).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState playingState;
		double playStart;

		public AnimationClip clip { get; set; }
		/// <summary>
		/// Only stored: nothing plays on start, whereas Unity plays the default clip automatically
		/// when this is set.
		/// </summary>
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}

		public bool isPlaying { get { return playingState != null && IsRunning(playingState); } }

		bool IsRunning(AnimationState s)
		{
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
			return Time.timeAsDouble - playStart < s.length / Math.Max(1e-3f, Math.Abs(s.speed));
		}

		public bool IsPlaying(string name) { return isPlaying && playingState.name == name; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

		public int GetClipCount() { return states.Count; }

		public bool Play() { return Play(clip != null ? clip.name : ""); }

		public bool Play(PlayMode mode) { return Play(); }

		public bool Play(string animation, PlayMode mode) { return Play(animation); }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			// An unknown name adds a blank clip and plays it, where Unity returns false for a clip
			// it does not have.
			if (s == null)
			{
				if (clip == null) clip = new AnimationClip { name = animation };
				AddClip(animation == clip.name ? clip : new AnimationClip { name = animation }, animation);
				s = this[animation];
			}
			foreach (AnimationState other in states) other.enabled = false;
			s.enabled = true;
			s.time = 0f;
			playingState = s;
			playStart = Time.timeAsDouble;
			return true;
		}

		/// <summary>
		/// Cross-fades switch at once and Blend is ignored, where Unity fades weights over
		/// fadeLength.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public void Blend(string animation) { }
		public void Blend(string animation, float targetWeight, float fadeLength) { }

		public void Stop() { playingState = null; foreach (AnimationState s in states) s.enabled = false; }

		public void Stop(string name) { if (playingState != null && playingState.name == name) Stop(); }

		public void Rewind() { playStart = Time.timeAsDouble; }
		public void Rewind(string name) { Rewind(); }
		public void Sample() { }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	/// <summary>Editor drawing aids: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}

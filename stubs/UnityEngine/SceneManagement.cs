// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement). Level scenes are not written:
// loading one, at the end of the frame, destroys every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return true; }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return 1; } }

		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel }; }

		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { Application.LoadLevel(sceneName); }

		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Application.LoadLevel(sceneBuildIndex); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return Application.LoadLevelAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Application.LoadLevelAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Application.LoadLevelAsync(sceneBuildIndex); }
	}
}

// Stand-in for the Unity engine: scenes. The host registers each scene by name and build index;
// a Single load destroys what is not DontDestroyOnLoad, Additive keeps it, async loads finish on
// the next frame, and a name nobody registered loads as an empty scene.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		public readonly string name;
		public readonly int buildIndex;
		public bool loaded;
		public SceneData(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
		public event Action<AsyncOperation> completed;
		internal void Finish() { isDone = true; progress = 1f; completed?.Invoke(this); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }
		public string name { get { return data?.name; } }
		public int buildIndex { get { return data == null ? -1 : data.buildIndex; } }
		public bool isLoaded { get { return data != null && data.loaded; } }
		public bool IsValid() { return data != null; }
		public GameObject[] GetRootGameObjects() { var d = data; return EngineHost.LiveObjects().Where(g => g.sceneData == d && g.transform.parent == null).ToArray(); }
		public int rootCount { get { return GetRootGameObjects().Length; } }
		public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
		public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
		public override bool Equals(object o) { return o is Scene s && s.data == data; }
		public override int GetHashCode() { return data == null ? 0 : data.GetHashCode(); }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(Scene s, LoadSceneMode mode) { sceneLoaded?.Invoke(s, mode); }

		public static int sceneCount { get { return EngineHost.loadedScenes.Count; } }
		public static Scene GetActiveScene() { return new Scene(EngineHost.activeScene); }
		public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; EngineHost.activeScene = scene.data; return true; }
		public static Scene GetSceneAt(int index) { return new Scene(EngineHost.loadedScenes[index]); }
		/// <summary>
		/// Only an exact scene name matches here and a path is not accepted, whereas Unity also
		/// takes a scene's path or the last part of it; a name with no loaded scene gives an
		/// invalid Scene in both.
		/// </summary>
		public static Scene GetSceneByName(string name) { return new Scene(EngineHost.loadedScenes.FirstOrDefault(s => s.name == name)); }

		public static void LoadScene(string sceneName) { EngineHost.RequestLoad(sceneName, -1, LoadSceneMode.Single, null); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.RequestLoad(sceneName, -1, mode, null); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(null, sceneBuildIndex, LoadSceneMode.Single, null); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { EngineHost.RequestLoad(null, sceneBuildIndex, mode, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { var op = new AsyncOperation(); EngineHost.RequestLoad(sceneName, -1, mode, op); return op; }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { var op = new AsyncOperation(); EngineHost.RequestLoad(null, sceneBuildIndex, mode, op); return op; }
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var s = EngineHost.loadedScenes.FirstOrDefault(x => x.name == sceneName);
			if (s == null) { Debug.LogError("Scene to unload is invalid"); return null; }
			var op = new AsyncOperation();
			EngineHost.RequestUnload(s, op);
			return op;
		}
		/// <summary>
		/// The scene is looked up again by its name, so if two loaded scenes share a name, the
		/// first one in the loaded list is unloaded rather than the Scene passed in, unlike Unity,
		/// which unloads that exact scene.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return scene.data == null ? null : UnloadSceneAsync(scene.name); }
	}
}

// Stand-in for the Unity engine: the player loop that the host drives (frames, messages,
// coroutines, Invoke, deferred Destroy, scene loads) and Time. Not a Unity type: the host's handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			public readonly string method;
			public float due;
			public readonly float rate;
			public Invocation(string method, float due, float rate) { this.method = method; this.due = due; this.rate = rate; }
		}
		sealed class SceneLoad
		{
			public string name;
			public int index = -1;
			public LoadSceneMode mode;
			public AsyncOperation op;
			public int frame;
			public SceneData unload;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<SceneLoad> pendingLoads = new List<SceneLoad>();
		static readonly Dictionary<string, KeyValuePair<int, Action>> registered = new Dictionary<string, KeyValuePair<int, Action>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
		internal static SceneData dontDestroyScene, activeScene, loadingScene;
		internal static int buildingAsset;
		static int deferDepth, fixedSteps;
		static float fixedAccumulator;

		/// <summary>Length of one frame in unscaled seconds: the host's player runs at a steady 30 frames a second.</summary>
		public const float frameTime = 1f / 30f;
		/// <summary>Application.persistentDataPath.</summary>
		public static string dataPath = "data";
		public static bool quitRequested;
		public static int exceptionCount;

		static EngineHost() { Reset(dataPath); }

		/// <summary>Forgets every object, scene, pending load, time, input and pref; keeps the scene table and resources.</summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (var g in objects)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
			}
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); pendingLoads.Clear(); loadedScenes.Clear();
			dataPath = persistentDataPath;
			dontDestroyScene = new SceneData("DontDestroyOnLoad", -1) { loaded = true };
			activeScene = new SceneData("", -1) { loaded = true };
			loadingScene = null;
			buildingAsset = deferDepth = fixedSteps = 0;
			fixedAccumulator = 0f;
			quitRequested = false;
			exceptionCount = 0;
			Time.ResetClock();
			Input.Reset();
			PlayerPrefs.Reload();
			Resources.ClearCache();
			Physics.Reset();
			RenderSettings.Reset(); QualitySettings.Reset(); Screen.Reset(); AudioListener.volume = 1f;
		}

		public static void RegisterScene(string name, int buildIndex, Action build) { registered[name] = new KeyValuePair<int, Action>(buildIndex, build); }
		public static IEnumerable<string> SceneNames { get { return registered.Keys; } }

		/// <summary>Runs build with every new GameObject made an asset: outside any scene, no messages (a prefab).</summary>
		public static T BuildAsset<T>(Func<T> build)
		{
			buildingAsset++;
			try { return build(); }
			finally { buildingAsset--; }
		}

		public static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
		internal static SceneData SceneForNewObjects() { return loadingScene ?? activeScene; }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (var g in LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components.ToList())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		sealed class Deferral : IDisposable { public void Dispose() { EndDefer(); } }
		/// <summary>Holds Awake and OnEnable of new components until the scope ends (a scene being built, an Instantiate).</summary>
		internal static IDisposable DeferAwake() { deferDepth++; return new Deferral(); }
		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			var list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (var c in list)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Awaken(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject.isAsset) return;
			if (deferDepth > 0) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
		}

		internal static void ChangeActivation(GameObject go, Action change)
		{
			var tree = go.SelfAndDescendants(true).ToList();
			var before = tree.Select(g => g.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				var g = tree[i];
				bool now = g.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (var c in g.components.ToList())
				{
					var b = c as Behaviour;
					if (b == null || b.destroyed) continue;
					if (now)
					{
						if (deferDepth > 0) { if (!b.awoken) pendingAwake.Add(b); }
						else if (!b.awoken) Awaken(b);
						else if (b.enabled) Send(b, "OnEnable", null);
					}
					else
					{
						if (b.awoken && b.enabled) Send(b, "OnDisable", null);
						(b as MonoBehaviour)?.StopAllCoroutines();
					}
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			if (methodCache.TryGetValue(key, out var found)) return found;
			for (var t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
			return methodCache[key] = found;
		}

		/// <summary>Calls the method named name on c, as Unity's messages and SendMessage do. False when c has none.</summary>
		internal static bool Send(Component c, string name, object arg)
		{
			var m = FindMethod(c.GetType(), name, arg == null ? 0 : 1) ?? FindMethod(c.GetType(), name, arg == null ? 1 : 0);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		static List<Behaviour> Behaviours()
		{
			var list = new List<Behaviour>();
			foreach (var g in objects.ToList())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (var c in g.components)
						if (c is Behaviour b && !b.destroyed) list.Add(b);
			return list;
		}
		static void SendAll(string message)
		{
			foreach (var b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message, null);
		}

		/// <summary>One frame of the player loop: scene loads asked for before it, Start, fixed steps, Update, LateUpdate, end of frame, destroys, plain scene loads asked for during it and their Start.</summary>
		public static void Frame()
		{
			Time.Advance(frameTime);
			RunSceneLoads(false);
			RunStarts();

			fixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				fixedSteps++;
				Time.inFixedStep = false;
				ResumeCoroutines(co => co.waitFor is WaitForFixedUpdate && fixedSteps > co.yieldStep);
			}

			SendAll("Update");
			RunInvokes();
			ResumeCoroutines(co => co.yieldFrame < Time.frameCount && !(co.waitFor is WaitForFixedUpdate) && !(co.waitFor is WaitForEndOfFrame) && Ready(co));
			SendAll("LateUpdate");
			ResumeCoroutines(co => co.waitFor is WaitForEndOfFrame);
			// Pending destroys run after the end-of-frame coroutines, so an object due this frame
			// is still live when they resume; Unity finishes destroys before rendering, ahead of
			// WaitForEndOfFrame.
			RunDestroys();
			RunSceneLoads(true);
			RunStarts();
			Input.EndFrame();
		}

		/// <summary>Start, once, for each live behaviour that has woken; also at a frame's end, so that what comes between frames (the host's commands) sees a scene as the player shows it.</summary>
		static void RunStarts()
		{
			foreach (var b in Behaviours())
				if (b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Send(b, "Start", null); }
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitFor)
			{
				case WaitForSeconds w: return Time.time >= co.waitUntil;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (var g in objects.ToList())
				foreach (var c in g.components.ToList())
					if (c is MonoBehaviour mb)
						foreach (var co in mb.coroutines.ToList())
						{
							if (co.done) continue;
							if (mb.destroyed || !g.activeInHierarchy) { co.Stop(); continue; }
							if (ready(co)) Step(co);
						}
		}

		/// <summary>Runs a coroutine to its next yield, entering nested enumerators at once.</summary>
		internal static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Stop(); return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.Stop();
					continue;
				}
				var value = top.Current;
				if (value is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = value;
				co.yieldFrame = Time.frameCount;
				co.yieldStep = fixedSteps;
				if (value is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}

		static void RunInvokes()
		{
			foreach (var g in objects.ToList())
				foreach (var c in g.components.ToList())
					if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy)
						foreach (var inv in mb.invocations.ToList())
						{
							if (Time.time < inv.due || !mb.invocations.Contains(inv)) continue;
							if (inv.rate > 0f) inv.due += inv.rate; else mb.invocations.Remove(inv);
							if (FindMethod(mb.GetType(), inv.method, 0) == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
							else Send(mb, inv.method, null);
						}
		}

		internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void RunDestroys()
		{
			foreach (var pair in pendingDestroy.ToList())
				if (Time.time >= pair.Value - 1e-6f)
				{
					pendingDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var tree = go.SelfAndDescendants(true).ToList();
				foreach (var g in tree)
					foreach (var c in g.components.ToList()) RemoveComponent(c, g.activeInHierarchy);
				foreach (var g in tree) { g.destroyed = true; objects.Remove(g); }
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				RemoveComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void RemoveComponent(Component c, bool wasActive)
		{
			if (c is Behaviour b && b.awoken && !b.destroyed)
			{
				if (wasActive && b.enabled) Send(b, "OnDisable", null);
				Send(b, "OnDestroy", null);
			}
			(c as MonoBehaviour)?.StopAllCoroutines();
			c.destroyed = true;
		}

		/// <summary>Copies the fields of a component that Instantiate copies, pointing references inside the copied tree at their copies.</summary>
		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (var t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Object).Assembly;
					if (!serialized || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value != null && value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				// A serializable class is serialized by value: the copy gets its own.
				var copy = memberwiseClone.Invoke(value, null);
				for (var t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			// Anything else, such as a Dictionary or an object of a class without Serializable,
			// goes to the copy by reference, so both components share it; Unity does not serialize
			// such values, so its copy keeps what its own field initializer gives.
			return value;
		}

		internal static void RequestLoad(string name, int index, LoadSceneMode mode, AsyncOperation op)
		{
			if (name == null)
				name = registered.Where(p => p.Value.Key == index).Select(p => p.Key).FirstOrDefault();
			if (name == null) { Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + index); return; }
			pendingLoads.Add(new SceneLoad { name = name, mode = mode, op = op, frame = op == null ? int.MaxValue : Time.frameCount });
		}
		internal static void RequestUnload(SceneData scene, AsyncOperation op)
		{
			pendingLoads.Add(new SceneLoad { unload = scene, op = op, frame = Time.frameCount });
		}

		/// <summary>Loads the scene at once, as the player does for the first scene.</summary>
		public static void LoadNow(string name) { PerformLoad(name, LoadSceneMode.Single); }

		/// <summary>At a frame's start, every load asked for before it; at its end, the plain loads asked for during it.</summary>
		static void RunSceneLoads(bool endOfFrame)
		{
			foreach (var load in pendingLoads.ToList())
			{
				if (endOfFrame && load.op != null) continue;
				if (load.op != null && load.frame >= Time.frameCount) continue;
				if (load.op != null && !load.op.allowSceneActivation) { load.op.progress = 0.9f; continue; }
				pendingLoads.Remove(load);
				if (load.unload != null) Unload(load.unload);
				else PerformLoad(load.name, load.mode);
				load.op?.Finish();
			}
		}

		static void PerformLoad(string name, LoadSceneMode mode)
		{
			// An unregistered name still loads, as an empty scene with build index -1, and in
			// Single mode the old scene's objects are destroyed; Unity logs an error and loads
			// nothing.
			registered.TryGetValue(name, out var entry);
			var scene = new SceneData(name, entry.Value == null ? -1 : entry.Key);
			if (mode == LoadSceneMode.Single)
			{
				foreach (var g in LiveObjects())
					if (g.transform.parent == null && g.sceneData != dontDestroyScene) DestroyNow(g);
				foreach (var s in loadedScenes) s.loaded = false;
				loadedScenes.Clear();
				activeScene = scene;
				Time.timeSinceLevelLoadStart = Time.time;
			}
			loadedScenes.Add(scene);
			using (DeferAwake())
			{
				loadingScene = scene;
				try { entry.Value?.Invoke(); }
				finally { loadingScene = null; }
			}
			scene.loaded = true;
			SceneManager.RaiseLoaded(new Scene(scene), mode);
		}

		static void Unload(SceneData scene)
		{
			foreach (var g in LiveObjects())
				if (g.transform.parent == null && g.sceneData == scene) DestroyNow(g);
			scene.loaded = false;
			loadedScenes.Remove(scene);
			if (activeScene == scene) activeScene = loadedScenes.FirstOrDefault() ?? new SceneData("", -1) { loaded = true };
		}
	}

	public static class Time
	{
		static float m_deltaTime;
		internal static bool inFixedStep;
		internal static float timeSinceLevelLoadStart;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Nothing reads this cap: Advance never clamps the frame delta to it, as Unity does for a
		/// long frame.
		/// </summary>
		public static float maximumDeltaTime = 0.3333333f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_deltaTime; } }
		/// <summary>
		/// Gives this frame's scaled delta unchanged, whereas Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return m_deltaTime; } }
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float timeSinceLevelLoad { get { return time - timeSinceLevelLoadStart; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			m_deltaTime = dt * timeScale;
			time += m_deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
		}
		internal static void ResetClock()
		{
			time = unscaledTime = realtimeSinceStartup = fixedTime = m_deltaTime = unscaledDeltaTime = timeSinceLevelLoadStart = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}

// Stand-in for the Unity player's frame loop: runs the game's callbacks, coroutines, Invoke timers, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances time by this fixed step, not by the real time that passed as in
		/// Unity.
		/// </summary>
		public static float Step = 0.02f;
		public static List<string> Log = new List<string>();
		public static List<string> Errors = new List<string>();
		public static bool Echo;
		// the desktop player by default (mouse input); a test may run the Android paths
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static string ResourcesFolder = FindResources();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<string> scenes = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static string pendingScene;
		static AsyncOperation pendingOperation;
		internal static int frameCount;

		internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object waiting; public float resumeAt; public int lastFrame = -1; public Coroutine handle = new Coroutine(); }
		internal class Timer { public MonoBehaviour owner; public string method; public float due, rate; }

		public static void Reset(string persistentDataPath)
		{
			// the previous run's objects go as at quitting: they are disabled and destroyed
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); routines.Clear(); timers.Clear(); destroyQueue.Clear(); scenes.Clear(); builders.Clear(); resources.Clear();
			Log.Clear(); Errors.Clear();
			pendingScene = null; pendingOperation = null; frameCount = 0;
			Time.Reset();
			Input.Reset();
			// Random starts from the same seed on every run, unlike Unity, which seeds it
			// differently at each launch.
			Random.seed = 1;
			Platform = RuntimePlatform.WindowsPlayer;
			Application.Reset(persistentDataPath);
			PlayerPrefs.Load();
			RenderSettings.skybox = null;
			Screen.Reset();
		}

		public static void RegisterScene(string name, Action build) { if (!scenes.Contains(name)) scenes.Add(name); builders[name] = build; }
		public static void RegisterResource(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null && !go.isAsset) { go.isAsset = true; MoveHierarchy(go, false); }
			resources[path] = asset;
		}
		// an object that lives outside the scene (a prefab): its components wake only in its copies
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunSeconds(float seconds) { float end = Time.time + seconds; while (Time.time < end - 1e-4f) Frame(); }

		public static void Frame()
		{
			frameCount++;
			Time.Advance(Step);
			StartPending();
			// FixedUpdate runs exactly once per frame while time is running, where Unity runs it
			// as many times as fixed steps fit into the frame's time.
			if (Time.timeScale > 0) Each("FixedUpdate");
			StartPending();
			Each("Update");
			RunRoutines();
			RunTimers();
			Each("LateUpdate");
			Input.EndFrame();
			RunDestroys();
			if (pendingOperation != null && pendingOperation.allowSceneActivation) LoadNow();
		}

		static void StartPending()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in LiveBehaviours(null))
				{
					if (mb.started || !mb.enabled) continue;
					mb.started = any = true;
					object r = Call(mb, "Start");
					if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
				}
			}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in LiveBehaviours(null))
				if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method);
		}

		// the awake behaviours of active objects (of one object's hierarchy, or of the whole scene)
		internal static List<MonoBehaviour> LiveBehaviours(GameObject root)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			IEnumerable<GameObject> gos = root == null ? objects.ToArray() : Descendants(root);
			foreach (GameObject go in gos)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static IEnumerable<GameObject> Descendants(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject g in Descendants(c.gameObject)) yield return g;
		}

		internal static void MoveHierarchy(GameObject go, bool inScene)
		{
			foreach (GameObject g in Descendants(go))
			{
				objects.Remove(g);
				if (inScene) objects.Add(g);
			}
		}

		static Dictionary<string, List<MethodInfo>> methodCache = new Dictionary<string, List<MethodInfo>>();
		internal static List<MethodInfo> Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			List<MethodInfo> found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !found.Any(f => f.GetBaseDefinition() == m.GetBaseDefinition())) found.Add(m);
			methodCache[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Methods(mb.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 0);
			return m == null ? null : Invoke(mb, m, null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return null;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner };
			if (e == null) { r.handle.done = true; return r.handle; }
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			r.lastFrame = frameCount;
			r.waiting = null;
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); moved = false; r.stack.Clear(); }
				if (!moved)
				{
					if (r.stack.Count > 0) r.stack.Pop();
					if (r.stack.Count == 0) { r.handle.done = true; routines.Remove(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				r.waiting = y;
				return;
			}
		}

		static bool Ready(Routine r)
		{
			object w = r.waiting;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			// Any other yielded value, null included, resumes at the next frame's coroutine pass,
			// so a WaitForEndOfFrame waits one frame longer than in Unity, which resumes it at the
			// end of the same frame.
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.lastFrame == frameCount) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Ready(r)) Advance(r);
			}
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (!timers.Contains(t) || Time.time < t.due - 1e-5f) continue;
				if (t.owner.destroyed) { timers.Remove(t); continue; }
				if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
				object r = Call(t.owner, t.method);
				if (r is IEnumerator) t.owner.StartCoroutine((IEnumerator)r);
			}
		}

		internal static void QueueDestroy(Object obj, float time) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, time)); }

		static void RunDestroys()
		{
			foreach (var item in destroyQueue.ToArray())
			{
				if (item.Value > Time.time + 1e-5f) continue;
				destroyQueue.Remove(item);
				DestroyNow(item.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c == null || c is Transform) { obj.destroyed = c == null; return; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.gameObject.activeInHierarchy) { mb.Sleep(); if (mb.awoken) Call(mb, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> all = Descendants(go).ToList();
			foreach (MonoBehaviour mb in LiveBehaviours(go)) mb.Sleep();
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			routines.RemoveAll(r => r.owner.destroyed);
			timers.RemoveAll(t => t.owner.destroyed);
		}

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOperation = op ?? new AsyncOperation();
			pendingOperation.m_Progress = 0.9f;
		}

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index] : ""; }

		static void LoadNow()
		{
			string name = pendingScene;
			AsyncOperation op = pendingOperation;
			pendingScene = null; pendingOperation = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			// A scene name that was never registered loads as an empty scene, where Unity refuses
			// to load a scene that is not in the build.
			if (!scenes.Contains(name)) scenes.Add(name);
			Application.m_LoadedLevelName = name;
			Application.m_LoadedLevel = scenes.IndexOf(name);
			Action build;
			if (builders.TryGetValue(name, out build)) build();
			foreach (MonoBehaviour mb in LiveBehaviours(null))
			{
				MethodInfo m = Methods(mb.GetType(), "OnLevelWasLoaded").FirstOrDefault();
				if (m != null) Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { Application.m_LoadedLevel } : null);
			}
			op.m_Progress = 1f;
			op.m_Done = true;
		}

		internal static bool NeedsRectTransform(Type type)
		{
			return type.Namespace == "UnityEngine.UI" || type.Namespace == "UnityEngine.EventSystems" || type == typeof(Canvas);
		}

		static string FindResources()
		{
			string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
			if (!string.IsNullOrEmpty(env)) return env;
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src", "Resources");
			return Path.Combine(AppContext.BaseDirectory, "Resources");
		}
	}
}

// Stand-in for the Unity player loop. The one stand-in-only class: the host (Launcher, tests) registers a
// builder per scene, restarts the player and runs frames; the rest of the engine calls in here.
// Each frame: Start for new behaviours, Update, coroutines, LateUpdate, end-of-frame coroutines,
// destroys that are due, the level loads asked for; Time then advances a fixed 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Queue<(string name, bool additive, AsyncOperation op)> pendingLoads = new Queue<(string, bool, AsyncOperation)>();

		/// <summary>Where PlayerPrefs and Application.persistentDataPath live; set by the host.</summary>
		public static string DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DragonFever");
		/// <summary>The folder Resources.Load reads text assets from; set by the host.</summary>
		public static string ResourcesFolder = "Resources";

		/// <summary>Registers the builder that creates a scene's objects when the game loads it by name.</summary>
		public static void RegisterScene(string name, Action build)
		{
			sceneBuilders[name] = build;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		/// <summary>A fresh start of the player: every object goes, time and PlayerPrefs are read anew.</summary>
		public static void Restart()
		{
			foreach (GameObject g in objects.ToArray()) if (g && g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			destroyQueue.Clear();
			pendingLoads.Clear();
			Time.Reset();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
			PlayerPrefs.Reload();
		}

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Runs frames until the condition holds (true) or the real time runs out (false).</summary>
		public static bool RunUntil(Func<bool> condition, double seconds = 30)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.Now > end) return false;
				Frame();
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		static void Frame()
		{
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Running(mb)) { mb.started = true; Call(mb, "Start", null, true); }
			foreach (MonoBehaviour mb in live) if (mb.started && Running(mb)) Call(mb, "Update", null, false);
			StepCoroutines(false);
			foreach (MonoBehaviour mb in live) if (mb.started && Running(mb)) Call(mb, "LateUpdate", null, false);
			StepCoroutines(true);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToArray()) { destroyQueue.Remove(d); if (d.obj) DestroyNow(d.obj); }
			for (int n = pendingLoads.Count; n > 0; n--) LoadPending();
			Time.Advance();
		}

		static bool Running(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(mb => mb && mb.awoken).ToArray();
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static void Unregister(GameObject g) { objects.Remove(g); }
		internal static GameObject[] LiveObjects() { return objects.Where(g => g).ToArray(); }

		// ---- messages found by reflection, private ones too ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value, out bool found)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			found = m != null;
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			try { return m.Invoke(m.IsStatic ? null : mb, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		/// <summary>Calls a message method if the behaviour has it; a coroutine method runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value, bool runCoroutine)
		{
			object r = Invoke(mb, name, value, out bool found);
			if (runCoroutine && r is IEnumerator e && mb) StartCoroutine(mb, e, null);
			return found;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null)
				?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.FirstOrDefault(t => t.Name == name);
		}

		// ---- lifecycle ----

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null, false);
			if (mb && mb.enabled && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Call(mb, "OnEnable", null, false); }
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !mb) continue;
				if (nowActive) { if (!mb.awoken) Awaken(mb); else EnabledChanged(mb); }
				else { EnabledChanged(mb); foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop(); }
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken) return;
			bool on = mb.enabled && mb.gameObject.activeInHierarchy;
			if (on == mb.enabledCalled) return;
			mb.enabledCalled = on;
			Call(mb, on ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is MonoBehaviour mb)
			{
				if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable", null, false); }
				foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
			}
			if (obj is Component c && !(obj is Transform)) c.gameObject.components.Remove(c);
			obj.OnDestroyNow();
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine(owner, routine, methodName);
			if (!owner || !owner.gameObject.activeInHierarchy) { co.done = true; return co; }
			owner.coroutines.Add(co);
			co.Step();
			return co;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in objects.Where(g => g).SelectMany(g => g.components.OfType<MonoBehaviour>()).SelectMany(mb => mb.coroutines).ToArray())
				if (!co.done && co.Ready(endOfFrame)) co.Step();
		}

		// ---- levels ----

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			var op = new AsyncOperation();
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			pendingLoads.Enqueue((name, additive, op));
			Application.isLoadingLevel = true;
			return op;
		}

		static void LoadPending()
		{
			var (name, additive, op) = pendingLoads.Dequeue();
			if (!additive)
				foreach (GameObject g in LiveObjects())
					if (g && g.transform.parent == null && !g.dontDestroyOnLoad) DestroyNow(g);
			if (sceneBuilders.TryGetValue(name, out Action build)) build();
			int index = sceneNames.IndexOf(name);
			if (!additive) { Application.loadedLevelName = name; Application.loadedLevel = index; }
			Application.isLoadingLevel = pendingLoads.Count > 0;
			op.isDone = true;
			op.progress = 1f;
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnLevelWasLoaded", index, false);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}
	}
}

// Stands in for the Unity player that runs the scripts (frame loop, scene loading, input), plus Application, Resources, Time, Input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine {
	/// The host's controls for the example and the tests (not Unity API).
	public static class Host {
		internal class Timer {
			internal float at;
			internal Object owner;
			internal Action a;
		}

		const float Eps = 1e-4f;
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static int building, frame;
		static bool inFrame;
		static string load;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static void Reset() {
			foreach (var g in all.Where(g => g.transform.parent == null).ToList()) Kill(g);
			all.Clear(); doomed.Clear(); coroutines.Clear(); timers.Clear(); deferred.Clear();
			scenes.Clear(); resources.Clear();
			building = frame = 0;
			load = null;
			PlayerPrefs.KeepIn(null);
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Input.down.Clear(); Input.next.Clear();
			DOTween.Clear();
			Random.InitState(Environment.TickCount);
			Application.loadedLevelName = "";
		}

		public static void Build(Action build) {
			building++;
			try { build(); }
			finally {
				if (--building == 0) {
					var l = deferred;
					deferred = new List<MonoBehaviour>();
					foreach (var m in l) Activate(m);
				}
			}
		}

		/// Keeps PlayerPrefs in this plain text file between starts, as Unity keeps them between launches.
		public static void KeepPrefs(string file) { PlayerPrefs.KeepIn(file); }

		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

		public static void Frame(float deltaTime = 1f / 30f) {
			inFrame = true;
			frame++;
			try {
				Time.deltaTime = deltaTime;
				Time.time += deltaTime;
				Time.timeSinceLevelLoad += deltaTime;
				Input.down = Input.next;
				Input.next = new HashSet<string>();
				Starts();
				foreach (var m in Behaviours()) if (m.started && m.on && Live(m)) Send(m, "Update");
				foreach (var c in coroutines.ToArray())
					if (!c.done && c.frame != frame && !c.owner.destroyed && Time.time + Eps >= c.at) Step(c);
				coroutines.RemoveAll(c => c.done || c.owner.destroyed);
				foreach (var x in timers.Where(x => Time.time + Eps >= x.at).OrderBy(x => x.at).ToList()) {
					timers.Remove(x);
					if (x.owner is null || !x.owner.destroyed) Safe(x.a);
				}
				DOTween.Step(deltaTime);
				Animation.StepAll(deltaTime);
				while (doomed.Count > 0) {
					var o = doomed[0];
					doomed.RemoveAt(0);
					Kill(o);
				}
				if (load != null) {
					string s = load;
					load = null;
					Load(s);
				}
			}
			finally {
				inFrame = false;
				Input.down.Clear();
			}
		}

		public static void Run(float seconds) {
			float end = Time.time + seconds;
			while (Time.time + Eps < end) Frame();
		}

		public static void PressKey(string key) { Input.next.Add(key); }
		public static void PointerDown(GameObject go) { Pointer<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e)); }
		public static void PointerUp(GameObject go) { Pointer<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e)); }

		public static void Click(GameObject go) {
			PointerDown(go);
			PointerUp(go);
			Pointer<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e));
		}

		/// Pending Starts run first, as Unity runs them before the frame's input.
		static void Pointer<T>(GameObject go, Action<T, PointerEventData> f) {
			Starts();
			var e = new PointerEventData();
			// Only handlers on this object itself run, while Unity's event system passes an
			// unhandled pointer event up to the nearest parent that has a handler.
			foreach (T h in go.comps.OfType<T>().ToArray())
				if (go.activeInHierarchy && !(h is Behaviour b && !b.on)) Safe(() => f(h, e));
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string path, Object obj) { resources[path] = obj; }

		public static void SetField(object target, string name, object value) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public static GameObject Find(string name) { return Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public static List<GameObject> Objects() {
			return all.Where(g => g.transform.parent == null && !g.asset).SelectMany(g => g.Tree()).ToList();
		}

		internal static void After(float seconds, Action action) { timers.Add(new Timer { at = Time.time + seconds, a = action }); }

		internal static void LoadLevel(string name) {
			if (inFrame) load = name;
			else Load(name);
		}

		static void Load(string name) {
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered.");
				return;
			}
			foreach (var g in Objects().Where(g => g.transform.parent == null && !g.keep)) Kill(g);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Build(build);
			// OnLevelWasLoaded gets the index of the name among the registered scenes, while Unity
			// passes the scene's build index.
			int level = scenes.Keys.ToList().IndexOf(name);
			foreach (var m in Behaviours())
				if (m.awake && !Send(m, "OnLevelWasLoaded")) Send(m, "OnLevelWasLoaded", level);
		}

		static void Starts() {
			foreach (var m in Behaviours())
				if (m.awake && !m.started && m.on && Live(m)) { m.started = true; Send(m, "Start"); }
		}

		static List<MonoBehaviour> Behaviours() {
			return all.Where(g => !g.Asset).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
		}

		static bool Live(MonoBehaviour m) { return !m.destroyed && m.gameObject.activeInHierarchy; }

		/// Awake (once) and OnEnable, when the object is live and active; deferred inside Build.
		internal static void Activate(MonoBehaviour m) {
			if (building > 0) {
				if (!m.queued) deferred.Add(m);
				m.queued = true;
				return;
			}
			m.queued = false;
			if (m.gameObject.Asset || !Live(m)) return;
			if (!m.awake) {
				m.awake = true;
				Send(m, "Awake");
			}
			if (m.on && Live(m)) Send(m, "OnEnable");
		}

		static void Kill(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (var c in g.comps.ToArray()) if (!(c is Transform)) Kill(c);
				foreach (var t in g.transform.children.ToArray()) Kill(t.go);
				g.transform.Link(null);
				g.transform.destroyed = true;
				all.Remove(g);
			}
			else if (o is Component c) {
				if (c is Transform) return;
				// Unity also sends OnDisable to an enabled behaviour before OnDestroy, but this
				// stub sends only OnDestroy.
				if (c is MonoBehaviour m && m.awake) Send(m, "OnDestroy");
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Step(Coroutine c) {
			c.frame = frame;
			try {
				if (!c.e.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
				return;
			}
			// Any yielded value other than WaitForSeconds, including a nested coroutine, resumes
			// on the next frame, while Unity waits for a yielded coroutine to finish.
			c.at = c.e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		/// Calls the named method (any access, base types too) if the object has it.
		internal static bool Send(object o, string name, params object[] args) {
			var key = (o.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				Type[] types = args.Select(a => a.GetType()).ToArray();
				for (Type t = o.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				methods[key] = m;
			}
			if (m == null) return false;
			Safe(() => m.Invoke(o, args));
			return true;
		}

		/// Game code's exceptions are logged and the run goes on, as in Unity.
		static void Safe(Action a) {
			try { a(); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		/// Runs at the end of the current frame (at once from host code).
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		/// <summary>
		/// This only logs the address, while Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			return Host.resources.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Time {
		internal static float time { get; set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input {
		internal static HashSet<string> down = new HashSet<string>(), next = new HashSet<string>();
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}
}

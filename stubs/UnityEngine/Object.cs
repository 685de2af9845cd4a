// Stands in for Unity's engine API: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines, Transform, Camera, Canvas, ScriptableObject, MissingReferenceException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.go.name : _name; }
			set { if (this is Component c) c.go.name = value; else _name = value; }
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// Takes effect at the end of the frame (of the next frame when called outside one).
		public static void Destroy(Object obj, float t = 0) {
			if (obj == null) return;
			if (t > 0) Host.After(t, () => Destroy(obj));
			else Host.doomed.Add(obj);
		}

		/// Keeps a root object through Application.LoadLevel.
		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).go).keep = true;
		}

		/// Copies the whole hierarchy as Unity's serialisation does; returns the copy of original.
		public static Object Instantiate(Object original) {
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<object, object>();
			Host.Build(() => {
				Clone(src, null, map);
				foreach (var p in map) {
					if (!(p.Key is Component c)) continue;
					Copy(c, p.Value, map);
					if (c is Behaviour b) ((Behaviour)p.Value).on = b.on;
				}
			});
			return (Object)map[original];
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static void Clone(GameObject s, Transform parent, Dictionary<object, object> map) {
			var g = new GameObject(parent == null ? s.name + "(Clone)" : s.name, s.transform.GetType());
			g.self = s.self;
			map[s] = g;
			map[s.transform] = g.transform;
			if (parent != null) g.transform.Link(parent);
			foreach (var c in s.comps) if (!(c is Transform)) map[c] = g.Add(c.GetType());
			foreach (var ch in s.transform.children) Clone(ch.go, g.transform, map);
		}

		static readonly object Skip = new object();

		static void Copy(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v = Map(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		/// The copied value of a serialised field; Skip for what Unity does not serialise.
		static object Map(object v, Dictionary<object, object> map) {
			// A null field stays null in the copy. Unity's serialiser can't hold null in a field
			// of a serialisable class and gives the copy a new instance there.
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is UnityEventBase e) {
				var n = (UnityEventBase)Activator.CreateInstance(e.GetType());
				foreach (var d in e.calls)
					if (d.Target is Object t) n.calls.Add(Delegate.CreateDelegate(d.GetType(), Map(t, map), d.Method));
				return n;
			}
			Type ty = v.GetType();
			if (ty.IsPrimitive || ty.IsEnum) return v;
			if (v is Array a) {
				var n = Array.CreateInstance(ty.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Fix(Map(a.GetValue(i), map)), i);
				return n;
			}
			if (ty.IsGenericType && ty.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(ty);
				foreach (object x in (IList)v) n.Add(Fix(Map(x, map)));
				return n;
			}
			if (ty.IsValueType || (ty.Attributes & TypeAttributes.Serializable) != 0 && ty.Assembly != typeof(object).Assembly) {
				object n = ty.IsValueType ? v : Activator.CreateInstance(ty, true);
				Copy(v, n, map);
				return n;
			}
			return Skip;
		}

		static object Fix(object v) { return v == Skip ? null : v; }
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;

		public Transform transform { get; private set; }
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.go.activeInHierarchy);
		/// A prefab and everything under it.
		internal bool Asset => transform.parent == null ? asset : transform.parent.go.Asset;

		public GameObject(string name = "New Game Object", params Type[] components) {
			this.name = name;
			Host.all.Add(this);
			Add(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			// Only the first required type of each attribute is added here; Unity also adds the
			// second and third types that a RequireComponent can name.
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			return Add(componentType);
		}

		internal Component Add(Type t) {
			if (typeof(Transform).IsAssignableFrom(t)) {
				if (!t.IsInstanceOfType(transform)) NewTransform(t);
				return transform;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m) Host.Activate(m);
			return c;
		}

		/// A RectTransform replaces the Transform, as in Unity.
		void NewTransform(Type t) {
			Transform o = transform, n = (Transform)Activator.CreateInstance(t, true);
			n.go = this;
			transform = n;
			if (o == null) { comps.Insert(0, n); return; }
			comps[0] = n;
			n.localPosition = o.localPosition; n.localRotation = o.localRotation; n.localScale = o.localScale;
			n.up = o.up;
			n.children = o.children;
			foreach (var ch in n.children) ch.up = n;
			if (o.up != null) o.up.children[o.up.children.IndexOf(o)] = n;
			o.destroyed = true;
		}

		internal Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.go.activeInHierarchy && t.go.GetComponent(typeof(T)) is T c) return c;
			return default(T);
		}

		/// This object and all below it, depth-first.
		internal List<GameObject> Tree(List<GameObject> l = null) {
			l = l ?? new List<GameObject>();
			l.Add(this);
			foreach (var c in transform.children) c.go.Tree(l);
			return l;
		}

		public void SetActive(bool value) {
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			Changed(was);
		}

		internal void Changed(bool was) {
			if (was != activeInHierarchy) Walk(this, !was);
		}

		static void Walk(GameObject g, bool on) {
			// Deactivation only stops coroutines here; Unity also calls OnDisable on each enabled
			// MonoBehaviour.
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour m) {
					if (on) Host.Activate(m);
					else m.StopAllCoroutines();
				}
			foreach (var t in g.transform.children.ToArray()) if (t.go.self) Walk(t.go, on);
		}

		public void SendMessage(string methodName) {
			bool any = false;
			foreach (var m in comps.OfType<MonoBehaviour>().ToArray()) any |= Host.Send(m, methodName);
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	internal class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Component : Object {
		internal GameObject go;

		/// A destroyed component's object can't be reached, as in Unity.
		public GameObject gameObject => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : go;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		internal bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				// Setting enabled to false calls nothing here, whereas Unity calls OnDisable.
				if (value && this is MonoBehaviour m) Host.Activate(m);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started, queued;

		public void Invoke(string methodName, float time) {
			Host.timers.Add(new Host.Timer { at = Time.time + time, owner = this, a = () => {
				if (!Host.Send(this, methodName)) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			} });
		}


		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { e = routine, owner = this };
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}

		/// Stops only coroutines running this same enumerator.
		public void StopCoroutine(IEnumerator routine) {
			foreach (var c in Host.coroutines) if ((object)c.owner == this && c.e == routine) c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (var c in Host.coroutines) if ((object)c.owner == this) c.done = true;
		}
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal float at;
		internal bool done;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// Positions add up the parents' positions; no rotation or scale is composed.
	public class Transform : Component {
		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return up; } set { SetParent(value); } }
		public int childCount => children.Count;
		public Transform GetChild(int index) { return children[index]; }
		/// A direct child by name, inactive ones included.
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		/// Treated as localRotation.
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		/// <summary>
		/// Reads back exactly what was set. Unity derives the angles from the rotation, so a set
		/// -90 reads back as 270.
		/// </summary>
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation.eulerAngles = value; } }
		/// <summary>
		/// Adds only the position; Unity's TransformPoint also applies the transform's rotation and
		/// scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + p; }

		public void SetParent(Transform p, bool worldPositionStays = true) {
			bool was = go.activeInHierarchy;
			Vector3 w = position;
			Link(p);
			if (worldPositionStays) position = w;
			go.Changed(was);
		}

		internal void Link(Transform p) {
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public class Camera : Behaviour {
		/// Enabled cameras on active scene objects.
		public static Camera[] allCameras =>
			Host.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Camera>().Where(c => c.enabled).ToArray();
	}

	public class Canvas : Behaviour {
		public int sortingOrder;
		public Camera worldCamera;
	}

	public class ScriptableObject : Object {
		/// Finds the type by name in the loaded assemblies.
		public static ScriptableObject CreateInstance(string className) {
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
			return t == null ? null : (ScriptableObject)Activator.CreateInstance(t, true);
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}
}

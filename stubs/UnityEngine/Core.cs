// Stand-in for Unity's engine core (UnityEngine): the object model that the game's scripts build on.
// Not Unity itself: a plain, small replacement so the project's code can run under the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object { }
	public partial class Component : Object { }
	public partial class Behaviour : Component { }
	public partial class MonoBehaviour : Behaviour { }
	public partial class GameObject : Object { }
	public partial class Transform : Component { }
	public partial class RectTransform : Transform { }

	public partial class Object
	{
		[NonSerialized] internal bool dead;
		[NonSerialized] string nm;

		public string name
		{
			get => this is Component c ? c.gameObject?.nm : nm;
			set { if (this is Component c) c.gameObject.nm = value; else nm = value; }
		}

		/// <summary>A destroyed object is false and equals null.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.dead;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>At the end of the frame once <paramref name="t"/> seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) { if (obj is not null) Engine.doomed.Add((obj, Time.t + t)); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.scn = Engine.Ddol;
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
		public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>(false).FirstOrDefault();
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
			Engine.Comps().Where(c => !c.dead && (includeInactive || c.go.activeInHierarchy)).OfType<T>().ToArray();
	}

	public partial class GameObject
	{
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal bool self = true;
		[NonSerialized] internal string scn = SceneManagement.SceneManager.active;
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public GameObject(string name)
		{
			this.name = name;
			Engine.all.Add(this);
			Attach(tr = new Transform());
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeInHierarchy => self && (tr.par == null || tr.par.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.SyncTree(this);
		}

		void Attach(Component c) { c.gameObject = this; comps.Add(c); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Adds the [RequireComponent] types first. A RectTransform takes the place of the Transform.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			return Add(type);
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is RectTransform rt)
			{
				rt.lp = tr.lp; rt.lr = tr.lr; rt.ls = tr.ls; rt.par = tr.par; rt.kids = tr.kids;
				if (tr.par != null) tr.par.kids[tr.par.kids.IndexOf(tr)] = rt;
				foreach (var k in rt.kids) k.par = rt;
				tr.dead = true;
				comps[0] = tr = rt;
				rt.gameObject = this;
			}
			else Attach(c);
			Engine.Sync(c);
			return c;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		internal Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() { var l = new List<T>(); Collect(l); return l.ToArray(); }
		void Collect<T>(List<T> l)
		{
			if (!activeInHierarchy) return;
			l.AddRange(comps.OfType<T>());
			foreach (var k in tr.kids) k.gameObject.Collect(l);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = tr; t != null; t = t.par)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
			return default;
		}

		/// <summary>The first active object with that tag, or null.</summary>
		public static GameObject FindWithTag(string tag) => Engine.all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public partial class Component
	{
		[NonSerialized] internal bool awoke, live, started;
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get => go; internal set => go = value; }
		public Transform transform => go.tr;
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public partial class Behaviour
	{
		internal bool on = true;

		/// <summary>OnEnable/OnDisable follow changes while the object is active.</summary>
		public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Sync(this); } }
	}

	public partial class MonoBehaviour
	{
		public static void print(object message) => Debug.Log(message);
	}
}

// Stand-in for Unity's player loop (internal): the live objects, the messages sent to components by name,
// activation, destruction and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Engine
	{
		internal const string Ddol = "DontDestroyOnLoad";
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<(Object o, double at)> doomed = new List<(Object, double)>();
		/// <summary>True while a scene builder or Instantiate runs: components wake once it is done.</summary>
		internal static bool building;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly object Skip = new object();
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static IEnumerable<Component> Comps() => all.ToArray().SelectMany(g => g.comps.ToArray());
		/// <summary>Components of active objects (and, with <paramref name="enabledOnly"/>, enabled).</summary>
		internal static IEnumerable<T> Live<T>(bool enabledOnly = true) =>
			Comps().Where(c => !c.dead && (enabledOnly ? c.live : c.go.activeInHierarchy)).OfType<T>();

		/// <summary>Calls the message the component's class declares (any access level), logging what it throws.</summary>
		internal static void Send(Component c, string name, object arg = null)
		{
			var t = c.GetType();
			if (!methods.TryGetValue((t, name), out var m))
			{
				for (var b = t; m == null && b != null && b != typeof(Component); b = b.BaseType)
					m = b.GetMethods(Inst).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
				methods[(t, name)] = m;
			}
			if (m == null || c.dead) return;
			try
			{
				// Any message whose method returns an IEnumerator is started as a coroutine here.
				// Unity allows that only for some messages, such as Start, and reports a script
				// error for others, such as Awake or Update.
				if (m.Invoke(c, arg == null ? null : new[] { arg }) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException x) { Error(x.InnerException); }
		}

		internal static void Error(Exception x) =>
			EngineHost.Print("[error] " + x.GetType().Name + ": " + x.Message + " " + x.StackTrace?.Split('\n')[0].Split(" in ")[0].Trim());

		internal static void SendAll(GameObject g, string name, object arg = null)
		{
			foreach (var c in g.comps.ToArray()) if (c.awoke) Send(c, name, arg);
		}

		/// <summary>Awake on first activation, then OnEnable/OnDisable as the component goes live or not.</summary>
		internal static void Sync(Component c)
		{
			if (building || c.dead) return;
			if (!c.awoke && c.go.activeInHierarchy) { c.awoke = true; Send(c, "Awake"); }
			bool act = c.go.activeInHierarchy, on = act && (c is not Behaviour b || b.on) && !c.dead;
			if (!act && c is MonoBehaviour m) m.StopAllCoroutines();
			if (on == c.live) return;
			c.live = on;
			Send(c, on ? "OnEnable" : "OnDisable");
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) Sync(c);
			foreach (var k in g.tr.kids.ToArray()) SyncTree(k.gameObject);
		}

		internal static void WakeAll()
		{
			foreach (var c in Comps()) Sync(c);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (var k in g.tr.kids.ToArray()) DestroyNow(k.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.dead = true;
				g.tr.par?.kids.Remove(g.tr);
				all.Remove(g);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored in this stub. Unity also refuses it
				// but logs an error telling the caller to destroy the game object instead.
				if (c is Transform) return;
				Kill(c);
				c.go.comps.Remove(c);
			}
			else o.dead = true;
		}

		static void Kill(Component c)
		{
			if (c.live) { c.live = false; Send(c, "OnDisable"); }
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			if (c.awoke) Send(c, "OnDestroy");
			c.dead = true;
		}

		/// <summary>Copies the whole hierarchy of the original; references into it point at the copy's parts.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			var src = (original as Component)?.gameObject ?? (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = building;
			building = true;
			var root = Dup(src, map, null);
			root.name = src.name + "(Clone)";
			foreach (var p in map.ToArray()) if (p.Key is Component c) CopyFields(c, p.Value, map);
			root.tr.position = position;
			root.tr.rotation = rotation;
			building = was;
			SyncTree(root);
			return (Object)map[original];
		}

		static GameObject Dup(GameObject s, Dictionary<object, object> map, Transform parent)
		{
			var g = new GameObject(s.name) { tag = s.tag, self = s.self };
			map[s] = g;
			foreach (var c in s.comps) map[c] = c is Transform && !(c is RectTransform) ? g.tr : g.Add(c.GetType());
			g.tr.par = parent;
			parent?.kids.Add(g.tr);
			foreach (var k in s.tr.kids) Dup(k.gameObject, map, g.tr);
			return g;
		}

		/// <summary>Engine types copy all their state; game scripts copy what Unity serializes.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(Inst))
				{
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !engine && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					var v = Copy(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			// A delegate field is shared between the original and its Instantiate copy here. Unity
			// does not serialize delegates, so a copy there keeps the field's initial value
			// instead.
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var r)) return r;
			if (v is Object) return v;
			var t = v.GetType();
			if (v is IList l && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var n = t.IsArray ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(t);
				map[v] = n;
				for (int i = 0; i < l.Count; i++)
				{
					var e = Copy(l[i], map);
					if (e == Skip) e = l[i];
					if (t.IsArray) n[i] = e; else n.Add(e);
				}
				return n;
			}
			if (t.Assembly == typeof(object).Assembly || t.Assembly != typeof(Object).Assembly && !t.IsDefined(typeof(SerializableAttribute), false)) return Skip;
			var o = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = o;
			CopyFields(v, o, map);
			return o;
		}
	}
}

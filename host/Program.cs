// The console start: plays Unity's part (scenes, frames, input) and passes on what the player types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		// Parsing and printing both use the invariant culture, so "--speed 0.5", "wait 1.5" and
		// the "0.##" formats in the output read and write a dot as the decimal separator whatever
		// the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string data = "data";
		int seed = 1;
		for (int i = 0; i < args.Length; i++) {
			// Options that take a value read the next argument through ++i, so an option given
			// last with no value throws and stops the start; arguments the loop does not match are
			// skipped.
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--mobile") EngineHost.MobilePlatform = true;
			else if (args[i] == "--speed") InitSceneBuilder.Speed = F(args[++i]);
		}
		Directory.CreateDirectory(data);
		EngineHost.DataPath = data;
		UnityEngine.Random.InitState(seed);
		// Every type in this assembly whose name ends in "Builder" becomes a scene named without
		// those seven letters, so CheckEyesBuilder registers "CheckEyes"; its public static
		// parameterless Build method becomes the scene's setup, so each such type needs one for
		// CreateDelegate to succeed.
		foreach (Type t in typeof(Program).Assembly.GetTypes())
			if (t.Name.EndsWith("Builder"))
				EngineHost.RegisterScene(t.Name.Substring(0, t.Name.Length - 7), (Action)Delegate.CreateDelegate(typeof(Action), t.GetMethod("Build")));
		SceneManager.LoadScene("InitScene");
		EngineHost.Step();
		string line;
		// Each input line is split on spaces and tabs, and blank lines are skipped; an exception
		// from a command is printed with the whole line and the loop reads on, so one bad command
		// never ends the run.
		while ((line = Console.ReadLine()) != null) {
			string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			if (a[0] == "quit") break;
			try {
				Command(a);
			} catch (Exception e) {
				EngineHost.Print("[error] " + line + ": " + e.Message);
			}
		}
		// Reached both on "quit" and at the end of input.
		EngineHost.Quit();
		return 0;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Command(string[] a)
	{
		switch (a[0]) {
			case "wait": EngineHost.Run(F(a[1])); break;
			case "click":
				Mouse(F(a[1]), F(a[2]));
				int button = a.Length > 3 ? int.Parse(a[3]) : 0;
				Click(true, button);
				Click(false, button);
				break;
			case "scroll": EngineHost.SetScroll(F(a[1])); EngineHost.Step(); break;
			case "drag":
				Mouse(F(a[1]), F(a[2]));
				Click(true);
				// drag takes x1 y1 x2 y2 seconds and makes one step per sixtieth of a second, at
				// least one: 0.5 seconds gives 30 steps, each moving the pointer a thirtieth of
				// the way, and the last one (k = 1) lands exactly on x2, y2.
				int n = Math.Max(1, (int)Math.Round(F(a[5]) * 60));
				for (int i = 1; i <= n; i++) {
					float k = (float)i / n;
					Mouse(F(a[1]) + (F(a[3]) - F(a[1])) * k, F(a[2]) + (F(a[4]) - F(a[2])) * k);
					EngineHost.Step();
				}
				Click(false);
				break;
			case "key":
				// The key name is matched ignoring case; the key is held for one step and released
				// on the next.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
				EngineHost.SetKey(key, true);
				EngineHost.Step();
				EngineHost.SetKey(key, false);
				EngineHost.Step();
				break;
			// press and slider need an active object, while show also reports an inactive one.
			case "press": Press(Find(a[1], true)); EngineHost.Step(); break;
			case "slider": Find(a[1], true).GetComponent<Slider>().value = F(a[2]); EngineHost.Step(); break;
			case "show": Show(Find(a[1], false)); break;
			case "list":
				foreach (GameObject g in All())
					if (g.transform.parent == null) List(g.transform, "");
				break;
			case "scene": EngineHost.Print("[host] scene " + SceneManager.GetActiveScene().name); break;
			default: EngineHost.Print("[error] unknown command: " + string.Join(" ", a)); break;
		}
	}

	/// <summary>World point to screen point through the main (orthographic) camera.</summary>
	static void Mouse(float x, float y)
	{
		Camera c = Camera.main;
		// Screen points (0, 0) and (1, 1) mapped into the world give the origin and the world size
		// of one pixel on each axis, so screen = (world − origin) / unit. For example, with a
		// camera of size 5 on a screen 1080 pixels high, o.y is −5 and a unit is 10/1080, so world
		// y 0 becomes pixel 540.
		Vector3 o = c.ScreenToWorldPoint(Vector3.zero), u = c.ScreenToWorldPoint(new Vector3(1, 1, 0));
		EngineHost.SetMouse(new Vector3((x - o.x) / (u.x - o.x), (y - o.y) / (u.y - o.y), 0));
	}

	static void Click(bool down, int button = 0)
	{
		EngineHost.SetMouseButton(button, down);
		EngineHost.Step();
	}

	/// <summary>
	/// The true argument includes inactive objects.
	/// </summary>
	static IEnumerable<GameObject> All() => UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject);

	static GameObject Find(string name, bool active)
	{
		// Active matches sort first, so an inactive object is returned only when no active one has
		// the name; with active set, that case throws instead.
		GameObject g = All().Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (g == null || active && !g.activeInHierarchy) throw new Exception("no " + (active ? "active " : "") + "object " + name);
		return g;
	}

	/// <summary>A click on a UI element: what the event system sends to its enabled components.</summary>
	static void Press(GameObject g)
	{
		PointerEventData e = new PointerEventData();
		// Components that are not Behaviours always take part; Behaviours take part only while
		// enabled.
		Component[] cs = g.GetComponents<Component>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
		// Every pointer-down handler runs before any click handler, and no pointer-up is sent.
		foreach (IPointerDownHandler h in cs.OfType<IPointerDownHandler>()) h.OnPointerDown(e);
		foreach (IPointerClickHandler h in cs.OfType<IPointerClickHandler>()) h.OnPointerClick(e);
	}

	static string P(Vector3 p) => $"({p.x:0.##}, {p.y:0.##}, {p.z:0.##})";

	static void List(Transform t, string indent)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!t.gameObject.activeInHierarchy) return;
		EngineHost.Print("[host] " + indent + t.name + " " + P(t.position));
		foreach (Transform c in t) List(c, indent + "  ");
	}

	static void Show(GameObject g)
	{
		EngineHost.Print($"[host] {g.name} active={g.activeInHierarchy} tag={g.tag} pos={P(g.transform.position)}" +
			(g.transform is RectTransform r ? " anchored=" + Str(r.anchoredPosition) : ""));
		foreach (Component c in g.GetComponents<Component>()) {
			Type t = c.GetType();
			List<string> s = new List<string>();
			if (c is Behaviour b) s.Add("enabled=" + b.enabled);
			// Public instance fields are listed for every component; the properties below are
			// added only for engine types from a UnityEngine namespace, limited to readable and
			// writable, non-indexed value-type or string properties declared on the type itself.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) s.Add(f.Name + "=" + Str(f.GetValue(c)));
			if (t.Assembly != typeof(Program).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
						s.Add(p.Name + "=" + Str(p.GetValue(c)));
			EngineHost.Print("[host]   " + t.Name + " " + string.Join(" ", s));
		}
	}

	/// <summary>
	/// Unity objects are tested through their bool conversion, so a destroyed one prints "null".
	/// The string case comes before IEnumerable, because a string would otherwise print as a list
	/// of characters. Collections print their items recursively.
	/// </summary>
	static string Str(object v) => v switch {
		null => "null",
		UnityEngine.Object o => o ? o.name : "null",
		string s => "\"" + s + "\"",
		Vector3 p => P(p),
		Vector2 p => $"({p.x:0.##}, {p.y:0.##})",
		Quaternion q => P(q.eulerAngles),
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Str)) + "]",
		_ => v.ToString()
	};
}

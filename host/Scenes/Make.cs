// Helpers the scene builders share: they make objects as a scene file holds them.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Make
{
	/// <summary>An object at a local position (the engine wakes a scene's objects once its builder is done).</summary>
	public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>A UI element: a RectTransform at an anchored position with a size.</summary>
	public static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		GameObject g = new GameObject(name);
		RectTransform r = g.AddComponent<RectTransform>();
		if (parent != null) g.transform.SetParent(parent, false);
		r.anchoredPosition = new Vector2(x, y);
		r.sizeDelta = new Vector2(w, h);
		return r;
	}

	public static RectTransform Img(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		RectTransform r = Ui(name, parent, x, y, w, h);
		r.gameObject.AddComponent<Image>();
		return r;
	}

	public static T Ui<T>(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100) where T : Component
	{
		return Ui(name, parent, x, y, w, h).gameObject.AddComponent<T>();
	}

	public static RectTransform NewCanvas(string name, Transform parent = null)
	{
		return Ui(name, parent, 0, 0, 1920, 1080);
	}

	/// <summary>A button with its click sound and the listener the inspector would hold.</summary>
	public static Button Btn(string name, Transform parent, float x, float y, UnityAction click)
	{
		Button b = Img(name, parent, x, y).gameObject.AddComponent<Button>();
		b.gameObject.AddComponent<ButtonClickSound>();
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	/// <summary>A text the strings table fills in.</summary>
	public static LanguageText Label(string name, Transform parent, LanguageText.AliasNames alias, float x = 0, float y = 0)
	{
		LanguageText t = Ui<Text>(name, parent, x, y, 300, 60).gameObject.AddComponent<LanguageText>();
		t.alias = alias;
		return t;
	}

	public static Camera Cam(float x, float y, float size)
	{
		GameObject g = Go("Main Camera", null, x, y, -10);
		g.tag = "MainCamera";
		Camera c = g.AddComponent<Camera>();
		c.orthographicSize = size;
		return c;
	}

	/// <summary>A sprite object: blank art of the given size, so its bounds are right.</summary>
	public static SpriteRenderer Art(string name, Transform parent, float x, float y, float w = 1, float h = 1)
	{
		SpriteRenderer s = Go(name, parent, x, y).AddComponent<SpriteRenderer>();
		s.sprite = new Sprite(name, w, h);
		return s;
	}

	/// <summary>Sets a serialized field the code keeps private, as the scene file does.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>Escape back to the main menu, as every scene after the menu holds it.</summary>
	public static void EscapeToMenu()
	{
		Go("SwitchBackToScene").AddComponent<SwitchBackToScene>().target_scene = FenveFen.Scenes.MainMenu;
	}

	public static AudioClip Clip(string name)
	{
		return Resources.Load<AudioClip>(name);
	}
}

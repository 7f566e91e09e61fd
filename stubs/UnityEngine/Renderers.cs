// Stand-in for Unity's rendering components and assets (UnityEngine.Renderer, SpriteRenderer, MeshRenderer,
// Sprite, ParticleSystem, TextMesh, CanvasGroup, GUI, GUIStyle). Nothing is drawn: what would be is kept as state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank sprite: a name and a size in world units, centred on its pivot.</summary>
	public class Sprite : Object
	{
		public Sprite(string name, float width, float height) { this.name = name; bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
		public Bounds bounds { get; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>World-space box around the sprite as its transform places it.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 e = sprite.bounds.extents, min = Vector3.zero, max = Vector3.zero;
				for (int i = 0; i < 4; i++)
				{
					Vector3 p = transform.TransformPoint(new Vector3(i % 2 == 0 ? -e.x : e.x, i < 2 ? -e.y : e.y, 0));
					if (i == 0) min = max = p;
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class GUIStyleState
	{
		public Color textColor = new Color(0, 0, 0);
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		static HashSet<string> drawn = new HashSet<string>(), drawing = new HashSet<string>();

		/// <summary>Nothing is drawn: a label that comes up is printed, and so is one no longer drawn.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (drawing.Add(text) && !drawn.Contains(text)) EngineHost.Print("[gui] " + text);
		}

		internal static void EndFrame()
		{
			foreach (string t in drawn) if (!drawing.Contains(t)) EngineHost.Print("[gui] " + t + " gone");
			(drawn, drawing) = (drawing, drawn);
			drawing.Clear();
		}
	}
}

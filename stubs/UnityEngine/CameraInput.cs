// Stand-in for Unity's Camera, Input and Screen (UnityEngine): an orthographic camera mapping screen to world,
// the host's mouse and keys with their per-frame edges, and OnMouseDown/Drag/Up sent to the clicked collider.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor;

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.Live<Camera>(false).FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
		public float aspect => (float)pixelWidth / pixelHeight;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var c = transform.position;
			return new Vector3(c.x + (position.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
				c.y + (position.y / pixelHeight * 2 - 1) * orthographicSize, c.z + position.z);
		}
	}

	public static class Screen
	{
		public static int width { get; } = 1920;
		public static int height { get; } = 1080;
		public static ScreenOrientation orientation => width >= height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
	}

	/// <summary>Mouse buttons are codes 0-2, keys their KeyCode + 3.</summary>
	public static class Input
	{
		static readonly HashSet<int> held = new HashSet<int>(), pressed = new HashSet<int>(), released = new HashSet<int>();
		static HashSet<int> down = new HashSet<int>(), up = new HashSet<int>();
		static GameObject mouseTarget;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) => held.Contains(button);
		public static bool GetMouseButtonDown(int button) => down.Contains(button);
		public static bool GetMouseButtonUp(int button) => up.Contains(button);
		public static bool GetKeyDown(KeyCode key) => down.Contains((int)key + 3);
		internal static float scroll, scrolled;
		/// <summary>Only the wheel ("Mouse ScrollWheel"): the host's turn, for one frame.</summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0f;

		internal static void Set(int code, bool isDown)
		{
			if (isDown == held.Contains(code)) return;
			if (isDown) { held.Add(code); pressed.Add(code); } else { held.Remove(code); released.Add(code); }
		}

		internal static void NewFrame()
		{
			down = new HashSet<int>(pressed);
			up = new HashSet<int>(released);
			scroll = scrolled;
			scrolled = 0;
			pressed.Clear();
			released.Clear();
		}

		/// <summary>Down to the collider under the mouse, then Drag each frame while held, Up to the same object.</summary>
		internal static void MouseMessages()
		{
			if (GetMouseButtonDown(0))
			{
				var cam = Camera.main;
				mouseTarget = cam ? Physics2D.Under(cam.ScreenToWorldPoint(mousePosition))?.gameObject : null;
				if (mouseTarget) Engine.SendAll(mouseTarget, "OnMouseDown");
			}
			else if (GetMouseButton(0) && mouseTarget && mouseTarget.activeInHierarchy) Engine.SendAll(mouseTarget, "OnMouseDrag");
			if (GetMouseButtonUp(0) && mouseTarget) Engine.SendAll(mouseTarget, "OnMouseUp");
			if (!GetMouseButton(0)) mouseTarget = null;
		}
	}
}

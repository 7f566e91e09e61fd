// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on Unity components that the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tween Do(Object target, float d, Func<Action<float>> setup)
		{
			return DOTween.Add(new Tween { target = target, duration = d, setup = setup });
		}

		static float L(float a, float b, float p) { return a + (b - a) * p; }

		static Color L(Color a, Color b, float p) { return new Color(L(a.r, b.r, p), L(a.g, b.g, p), L(a.b, b.b, p), L(a.a, b.a, p)); }

		/// <summary>Shortest signed turn from angle a to angle b, in degrees.</summary>
		static float Turn(float a, float b)
		{
			float d = (b - a) % 360;
			return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
		}

		static Vector3 Turn(Vector3 a, Vector3 b) { return new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)); }

		/// <summary>
		/// The snapping argument is ignored here, as it is in DOMoveY and DOAnchorPos, whereas in
		/// DOTween true rounds every tweened value to whole numbers.
		/// </summary>
		public static Tween DOMove(this Transform t, Vector3 to, float d, bool snapping = false)
		{
			return Do(t, d, () => { var a = t.position; return p => t.position = a + (to - a) * p; });
		}

		public static Tween DOMoveX(this Transform t, float to, float d)
		{
			return Do(t, d, () => { var a = t.position.x; return p => { var v = t.position; v.x = L(a, to, p); t.position = v; }; });
		}

		public static Tween DOMoveY(this Transform t, float to, float d, bool snapping = false)
		{
			return Do(t, d, () => { var a = t.position.y; return p => { var v = t.position; v.y = L(a, to, p); t.position = v; }; });
		}

		public static Tween DOLocalMove(this Transform t, Vector3 to, float d)
		{
			return Do(t, d, () => { var a = t.localPosition; return p => t.localPosition = a + (to - a) * p; });
		}

		public static Tween DOLocalMoveX(this Transform t, float to, float d)
		{
			return Do(t, d, () => { var a = t.localPosition.x; return p => { var v = t.localPosition; v.x = L(a, to, p); t.localPosition = v; }; });
		}

		public static Tween DORotate(this Transform t, Vector3 to, float d)
		{
			return Do(t, d, () => { var a = t.eulerAngles; var turn = Turn(a, to); return p => t.eulerAngles = a + turn * p; });
		}

		public static Tween DOLocalRotate(this Transform t, Vector3 to, float d)
		{
			return Do(t, d, () => { var a = t.localEulerAngles; var turn = Turn(a, to); return p => t.localEulerAngles = a + turn * p; });
		}

		public static Tween DOScale(this Transform t, float to, float d)
		{
			return t.DOScale(new Vector3(to, to, to), d);
		}

		public static Tween DOScale(this Transform t, Vector3 to, float d)
		{
			return Do(t, d, () => { var a = t.localScale; return p => t.localScale = a + (to - a) * p; });
		}

		/// <summary>Moves along a Catmull-Rom curve from the current position through the points, at even speed;
		/// OnWaypointChange gets the index of each point of the array as it is reached.</summary>
		public static Tween DOPath(this Transform t, Vector3[] path, float d, PathType pathType)
		{
			Tween tw = null;
			return tw = Do(t, d, () => {
				var pts = new List<Vector3> { t.position };
				pts.AddRange(path);
				int n = pts.Count, reached = 0;
				var at = new float[n];
				for (int i = 1; i < n; i++) at[i] = at[i - 1] + (pts[i] - pts[i - 1]).magnitude;
				Func<int, Vector3> pt = i => pts[Math.Max(0, Math.Min(n - 1, i))];
				return p => {
					float s = p * at[n - 1];
					int k = 0;
					while (k < n - 2 && s > at[k + 1]) k++;
					float len = at[k + 1] - at[k], u = len > 0 ? (s - at[k]) / len : 1;
					Vector3 p0 = pt(k - 1), p1 = pt(k), p2 = pt(k + 1), p3 = pt(k + 2);
					t.position = (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f;
					while (reached < n - 1 && at[reached + 1] <= s) tw.onWaypoint?.Invoke(reached++);
				};
			});
		}

		public static Tween DOAnchorPos(this RectTransform t, Vector2 to, float d, bool snapping = false)
		{
			return Do(t, d, () => { var a = t.anchoredPosition; return p => t.anchoredPosition = a + (to - a) * p; });
		}

		public static Tween DOFade(this Image g, float to, float d)
		{
			return Do(g, d, () => { var a = g.color.a; return p => { var c = g.color; c.a = L(a, to, p); g.color = c; }; });
		}

		public static Tween DOFade(this SpriteRenderer r, float to, float d)
		{
			return Do(r, d, () => { var a = r.color.a; return p => { var c = r.color; c.a = L(a, to, p); r.color = c; }; });
		}

		public static Tween DOFade(this CanvasGroup g, float to, float d)
		{
			return Do(g, d, () => { var a = g.alpha; return p => g.alpha = L(a, to, p); });
		}

		public static Tween DOColor(this SpriteRenderer r, Color to, float d)
		{
			return Do(r, d, () => { var a = r.color; return p => r.color = L(a, to, p); });
		}

		public static Tween DOColor(this Camera c, Color to, float d)
		{
			return Do(c, d, () => { var a = c.backgroundColor; return p => c.backgroundColor = L(a, to, p); });
		}

		public static Tween DOOrthoSize(this Camera c, float to, float d)
		{
			return Do(c, d, () => { var a = c.orthographicSize; return p => c.orthographicSize = L(a, to, p); });
		}

		/// <summary>Shakes the camera by random offsets up to the strength, new ones vibrato times a second,
		/// fading out and ending where it started.</summary>
		public static Tween DOShakePosition(this Camera c, float d, Vector3 strength, int vibrato)
		{
			var t = c.transform;
			return Do(c, d, () => {
				var a = t.position;
				var o = Vector3.zero;
				int shake = -1;
				return p => {
					int k = (int)(p * d * vibrato);
					if (k != shake) {
						shake = k;
						o = new Vector3(strength.x * Random.Range(-1f, 1f), strength.y * Random.Range(-1f, 1f), strength.z * Random.Range(-1f, 1f));
					}
					t.position = p < 1 ? a + o * (1 - p) : a;
				};
			}).SetEase(Ease.Linear);
		}
	}
}

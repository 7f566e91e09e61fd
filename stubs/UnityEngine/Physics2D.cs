// Stand-in for Unity's 2D physics (UnityEngine.Physics2D, Collider2D and its shapes, Rigidbody2D, RaycastHit2D):
// shapes placed by their transforms, point queries, bodies that move by their velocity, and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		/// <summary>World box around the shape.</summary>
		public Bounds bounds
		{
			get
			{
				var p = Outline().Select(v => (Vector2)transform.TransformPoint(v)).ToArray();
				float x0 = p.Min(v => v.x), y0 = p.Min(v => v.y), x1 = p.Max(v => v.x), y1 = p.Max(v => v.y);
				return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}

		internal abstract Vector2[] Outline();
		internal static Vector2[] Box(float w, float h) => new[] { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) };
		internal abstract bool Inside(Vector2 local);
		internal bool OverlapPoint(Vector2 point) => Inside(transform.InverseTransformPoint(point));
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2[] Outline() => Box(size.x / 2, size.y / 2);
		internal override bool Inside(Vector2 p) => System.Math.Abs(p.x) <= size.x / 2 && System.Math.Abs(p.y) <= size.y / 2;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2[] Outline() => Box(radius, radius);
		internal override bool Inside(Vector2 p) => p.magnitude <= radius;
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = Box(0.5f, 0.5f);
		internal override Vector2[] Outline() => points;
		internal override bool Inside(Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
				if ((points[i].y > p.y) != (points[j].y > p.y) &&
					p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
					inside = !inside;
			return inside;
		}
	}

	public class Rigidbody2D : Component
	{
		Vector2 force;
		public Vector2 velocity;
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		/// <summary>Mass 1: the force changes the velocity at the next physics step.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode) { this.force += force; }
		public void MovePosition(Vector2 position) { this.position = position; }

		internal void Simulate(float dt)
		{
			velocity += force * dt;
			force = Vector2.zero;
			if (velocity.x != 0 || velocity.y != 0) position += velocity * dt;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>Every caller casts with a zero direction: the hit is the collider under the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
			new RaycastHit2D { collider = Under(origin) };

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { ignored.Add((collider1, collider2)); }

		/// <summary>The topmost (least z, then last made) enabled collider on an active object at the point.</summary>
		internal static Collider2D Under(Vector2 point)
		{
			Collider2D best = null;
			foreach (var c in Engine.Live<Collider2D>())
				if (c.OverlapPoint(point) && (best == null || c.transform.position.z <= best.transform.position.z)) best = c;
			return best;
		}

		/// <summary>One physics step: bodies move, then OnTriggerEnter2D goes to both sides of each pair that
		/// starts to overlap where a Rigidbody2D is involved.</summary>
		internal static void Simulate()
		{
			foreach (var b in Engine.Live<Rigidbody2D>()) b.Simulate(Time.fixedDeltaTime);
			var cs = Engine.Live<Collider2D>().Select(c => (c, body: c.GetComponentInParent<Rigidbody2D>(), box: c.bounds)).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					Collider2D a = cs[i].c, b = cs[j].c;
					if (cs[i].body == cs[j].body || ignored.Contains((a, b)) || ignored.Contains((b, a)) || !Overlap(cs[i].box, cs[j].box)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
					if (b) Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static bool Overlap(Bounds a, Bounds b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
	}
}

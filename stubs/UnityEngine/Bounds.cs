// Stand-in for Unity's Rect and Bounds value types (UnityEngine.Rect, UnityEngine.Bounds).
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		/// <summary>
		/// Read-only here, unlike Unity's Bounds, which lets min and max be set too.
		/// </summary>
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}
}

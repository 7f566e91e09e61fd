// Stand-in for Unity's Transform and RectTransform (UnityEngine): a parent/child tree of local position,
// rotation and scale, with world values worked out through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		[System.NonSerialized] internal Transform par;
		[System.NonSerialized] internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
		public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Inverse(par.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		Vector3 lossyScale => par == null ? ls : Mul(par.lossyScale, ls);
		internal Transform root => par == null ? this : par.root;
		public Transform parent => par;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public Vector3 TransformPoint(Vector3 p) { var v = lp + lr * Mul(ls, p); return par == null ? v : par.TransformPoint(v); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		/// <summary>Keeps the world position, rotation and scale unless <paramref name="worldPositionStays"/> is false.</summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 wp = position, s = lossyScale;
			Quaternion wr = rotation;
			string scene = root.gameObject.scn;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (p == null) gameObject.scn = scene;
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
			Engine.SyncTree(gameObject);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
	}

	public partial class RectTransform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		/// <summary>Taken as the local position (anchors at the parent's pivot).</summary>
		public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
		/// <summary>
		/// This matches Unity's rect only when the anchors coincide, since sizeDelta is the full
		/// size only in that case.
		/// </summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}

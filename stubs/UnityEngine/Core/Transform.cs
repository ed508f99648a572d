// Stand-in for UnityEngine's Transform (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform tParent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 vLocalPos;
		Quaternion qLocalRot = Quaternion.identity;
		Vector3 vLocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return vLocalPos; } set { vLocalPos = value; } }
		public Quaternion localRotation { get { return qLocalRot; } set { qLocalRot = value; } }
		public Vector3 localScale { get { return vLocalScale; } set { vLocalScale = value; } }
		public Vector3 localEulerAngles { get { return qLocalRot.eulerAngles; } set { qLocalRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return tParent == null ? vLocalPos : tParent.TransformPoint(vLocalPos); }
			set { vLocalPos = tParent == null ? value : tParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return tParent == null ? qLocalRot : tParent.rotation * qLocalRot; }
			set { qLocalRot = tParent == null ? value : Quaternion.Inverse(tParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return tParent == null ? vLocalScale : Vector3.Scale(tParent.lossyScale, vLocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			p = vLocalPos + qLocalRot * Vector3.Scale(vLocalScale, p);
			return tParent == null ? p : tParent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (tParent != null) p = tParent.InverseTransformPoint(p);
			p = Quaternion.Inverse(qLocalRot) * (p - vLocalPos);
			return new Vector3(Div(p.x, vLocalScale.x), Div(p.y, vLocalScale.y), Div(p.z, vLocalScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		/// <summary>
		/// Unity's matrix is the product of every level's TRS, so it keeps the shear that
		/// non-uniform scale under a rotated parent causes; this matrix and worldToLocalMatrix are
		/// built from lossyScale and drop that shear.
		/// </summary>
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 s = lossyScale;
				Quaternion ri = Quaternion.Inverse(rotation);
				Matrix4x4 scale = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Div(1, s.x), Div(1, s.y), Div(1, s.z)));
				return scale * Matrix4x4.TRS(ri * -position, ri, Vector3.one);
			}
		}

		// relative to the own axes (Space.Self)
		public void Translate(Vector3 v) { position += TransformDirection(v); }
		public void Rotate(Vector3 euler) { qLocalRot = qLocalRot * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { qLocalRot = qLocalRot * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// hierarchy
		public Transform parent { get { return tParent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p == tParent) return;
			for (Transform t = p; t != null; t = t.tParent) if (t == this) return;
			bool was = go.activeInHierarchy;
			bool will = go.activeSelf && (p == null || p.go.activeInHierarchy);
			if (was && !will) go.Deactivate();
			Vector3 pos = position, s = lossyScale; Quaternion r = rotation;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos; rotation = r;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				vLocalScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
			if (!was && will) go.Activate();
		}
		internal void SetParentRaw(Transform p)
		{
			if (tParent != null) tParent.children.Remove(this);
			tParent = p;
			if (p != null) p.children.Add(this);
		}
		internal void CopyLocal(Transform t) { vLocalPos = t.vLocalPos; qLocalRot = t.qLocalRot; vLocalScale = t.vLocalScale; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.tParent) if (t == p) return true; return false; }
		/// <summary>
		/// Enumerates a copy of the list, so every child present at the start is visited even if
		/// children are reparented or added during the loop; Unity's enumerator reads the live
		/// children by index, so there such changes shift or skip entries.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// child by name or "a/b" path, inactive ones included
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}

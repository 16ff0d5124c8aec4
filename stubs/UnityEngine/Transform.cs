// Stand-in for Unity's Transform and RectTransform (UnityEngine): a real hierarchy with local and world pose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> children = new List<Transform>();

		public override Transform transform { get { return this; } }
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = Norm(value); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position { get { return p == null ? lp : p.TransformPoint(lp); } set { lp = p == null ? value : p.InverseTransformPoint(value); } }
		public Quaternion rotation { get { return p == null ? lr : Norm(p.rotation * lr); } set { lr = p == null ? Norm(value) : Norm(Quaternion.Inverse(p.rotation) * value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		static Quaternion Norm(Quaternion q)
		{
			float m = Mathf.Sqrt(Quaternion.Dot(q, q));
			return m > 0f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : Quaternion.identity;
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint(Vector3 v)
		{
			v = lp + lr * Vector3.Scale(ls, v);
			return p == null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p != null) v = p.InverseTransformPoint(v);
			v = Quaternion.Inverse(lr) * (v - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }

		public Transform parent { get { return p; } set { SetParent(value); } }
		public void SetParent(Transform np) { SetParent(np, true); }
		public void SetParent(Transform np, bool worldPositionStays)
		{
			if (ReferenceEquals(np, p)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (p != null) p.children.Remove(this);
			p = np;
			if (np != null) np.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = np == null ? ws : new Vector3(Div(ws.x, np.lossyScale.x), Div(ws.y, np.lossyScale.y), Div(ws.z, np.lossyScale.z));
			}
			Engine.SyncTree(this);
		}
		public Transform root { get { return p == null ? this : p.root; } }
		public int childCount { get { return children.Count; } }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public bool IsChildOf(Transform t) { return this == t || (p != null && p.IsChildOf(t)); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = lr * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// AddComponent<RectTransform>: the object's Transform becomes a RectTransform (same pose and place).
		internal RectTransform MakeRect()
		{
			if (this is RectTransform) return (RectTransform)this;
			RectTransform r = new RectTransform { gameObject = gameObject, lp = lp, lr = lr, ls = ls, p = p, children = children };
			if (p != null) p.children[p.children.IndexOf(this)] = r;
			foreach (Transform c in children) c.p = r;
			gameObject.components[0] = r;
			destroyed = true;
			return r;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}

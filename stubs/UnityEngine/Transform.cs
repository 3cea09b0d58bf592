// Stand-in for UnityEngine's Transform and RectTransform: a real parent/child hierarchy with local and world maths.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lr * Vector3.Scale(p, ls) + lp;
			return parentT is null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public void Translate(Vector3 translation) => position += rotation * translation;

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(parentT, p)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				localScale = p is null ? ws : Div(ws, p.lossyScale);
			}
			Engine.ActiveChanged(go, was);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// The scene files are not written, so a child that a script looks up by name is made on
		// the spot (blank), as GetComponent adds what is asked for.
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				var c = t.children.Find(x => x.go.name == part);
				if (c is null)
				{
					// Unity's Find returns null for a missing child instead.
					c = new GameObject(part).transform;
					c.SetParent(t, false);
				}
				t = c;
			}
			return t;
		}

		internal virtual void CopyFrom(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		internal RectTransform() { }
		/// <summary>
		/// This is only localPosition's x and y here; Unity measures anchoredPosition from the
		/// anchor reference point, so the two differ unless the anchors sit at the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		internal override void CopyFrom(Transform s) { base.CopyFrom(s); sizeDelta = ((RectTransform)s).sizeDelta; }
	}
}

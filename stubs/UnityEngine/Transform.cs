// Stand-in for the Unity engine: Transform and RectTransform (the object tree; positions are plain values)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// World position ignores rotation and scale
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent { get => m_Parent; set => SetParent(value); }
		public int childCount => m_Children.Count;

		internal Transform Root() => m_Parent == null ? this : m_Parent.Root();

		internal virtual void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}

		// Moves this object in the tree without any life-cycle call
		internal void Link(Transform p)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this); else Life.s_Roots.Remove(m_GameObject);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this); else if (!m_GameObject.m_Prefab) Life.s_Roots.Add(m_GameObject);
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			bool was = m_GameObject.activeInHierarchy;
			Vector3 world = position;
			Link(p);
			if (worldPositionStays) position = world;
			bool now = m_GameObject.activeInHierarchy;
			if (now && !was) Life.Wake(m_GameObject);
			else if (was && !now) Life.Sleep(m_GameObject);
		}

		// On a placeholder, the missing children are made (the prefab is taken to hold what its users look up)
		internal Transform NewChild(string childName)
		{
			var go = new GameObject(childName) { m_Placeholder = true };
			go.m_Transform.SetParent(this, false);
			return go.m_Transform;
		}

		public Transform GetChild(int index)
		{
			while (m_GameObject.m_Placeholder && m_Children.Count <= index) NewChild("Child" + m_Children.Count);
			return m_Children[index];
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
				if (next == null && t.m_GameObject.m_Placeholder) next = t.NewChild(part);
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void DetachChildren()
		{
			foreach (Transform c in m_Children.ToArray()) c.SetParent(null);
		}

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Insert(index < 0 ? 0 : index > m_Parent.m_Children.Count ? m_Parent.m_Children.Count : index, this);
		}

		/// <summary>
		/// Walks a copy of the children taken at the start, so reparenting inside a foreach still
		/// visits every child, while Unity's enumerator reads the live list by index and can skip
		/// some.
		/// </summary>
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			// Here the anchored position is just localPosition's x and y, while in Unity it is
			// measured from the anchors, not from the parent's pivot.
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		// Anchors are taken as one point, so the offsets follow from position, size and pivot
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Scale(d, Vector2.one - pivot); }
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Scale(d, pivot); }
		}

		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

		static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

		internal override void CopyFrom(Transform t)
		{
			base.CopyFrom(t);
			if (t is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; }
		}
	}
}

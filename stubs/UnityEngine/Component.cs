// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, Transform, RectTransform): hierarchy and plain positions.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		internal override string Name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return transform.FindInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool enableSent;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				if (awoken && owner.activeInHierarchy) Frames.SendEnable(this, value);
			}
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_Rotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		/// <summary>World position: the parents' local positions added up (their rotation and scale are ignored).</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? m_LocalPosition : parentTransform.position + m_LocalPosition; }
			set { m_LocalPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		/// <summary>
		/// Rotation is stored as is, with no parent rotation composed in, unlike Unity, where
		/// rotation is the world rotation built from localRotation and the parents'.
		/// </summary>
		public Quaternion rotation { get { return m_Rotation; } set { m_Rotation = value; } }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			Frames.ChangeActive(owner, () =>
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = parent;
				if (parent != null) parent.children.Add(this);
			});
			if (worldPositionStays) position = world;
		}

		public void SetAsFirstSibling()
		{
			// On a root this does nothing in this stub, whereas Unity moves a root object to the
			// start of its scene's root order.
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(0, this);
		}

		/// <summary>A child by name, or a path of names ("a/b/c"); inactive children are found too.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>Self first, then children depth-first; objects not active in the hierarchy are skipped.</summary>
		internal T FindInChildren<T>()
		{
			if (!owner.activeInHierarchy) return default(T);
			T found = owner.GetComponent<T>();
			if (found != null) return found;
			foreach (Transform c in children)
			{
				found = c.FindInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Puts another transform in this one's place (same object, parent slot, children and values).</summary>
		internal Transform ReplaceWith(Transform t)
		{
			t.owner = owner;
			t.parentTransform = parentTransform;
			t.children = children;
			t.m_LocalPosition = m_LocalPosition;
			t.m_Rotation = m_Rotation;
			t.m_LocalScale = m_LocalScale;
			foreach (Transform c in children) c.parentTransform = t;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = t;
			owner.components[0] = t;
			Frames.components[Frames.components.IndexOf(this)] = t;
			destroyed = true;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// In this stub the anchors are only stored, while in Unity they place and size the rect
		/// against its parent.
		/// </summary>
		[field: SerializeField] public Vector2 anchorMin { get; set; }

		[field: SerializeField] public Vector2 anchorMax { get; set; }
	}
}

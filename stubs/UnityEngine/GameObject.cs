// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation with Awake/OnEnable/OnDisable, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's GameObject: the constructor attaches a Transform first, then adds the
	/// listed types, and changes to activation or added components send Awake, OnEnable and
	/// OnDisable through Frames at once, with no engine behind them.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(new Transform());
			Frames.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value != activeSelfValue) Frames.ChangeActive(this, () => activeSelfValue = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Runs Awake and OnEnable at once when the object is active; adding a RectTransform replaces the Transform.</summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform) && transform is RectTransform) return transform;
			if (type == typeof(RectTransform)) return transform.ReplaceWith(new RectTransform());
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy) Frames.Awaken(c);
			return c;
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Frames.components.Add(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

		/// <summary>Active objects only; a name with '/' is matched as a path up the hierarchy (a leading '/' means from a root).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Frames.objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i])
				{
					t = t.parentTransform;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
			}
			return null;
		}
	}
}

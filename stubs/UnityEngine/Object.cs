// Stand-in for the Unity engine (UnityEngine.Object): names, null-equality after Destroy, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string m_Name;
		internal bool destroyed;

		public string name { get { return Name; } set { Name = value; } }

		internal virtual string Name { get { return m_Name; } set { m_Name = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || IsNull(a) && IsNull(b); }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>The components of type T on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Frames.components.OfType<T>().Where(c => (c as Component).owner.activeInHierarchy).ToArray();
		}

		/// <summary>Takes effect at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Frames.doomed.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, false, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Clone(original, parent, true, position, rotation);
		}

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			return Clone(original, parent, worldPositionStays, null, Quaternion.identity);
		}

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? (original as Component)?.gameObject;
			if (from == null)
			{
				// A plain Object is copied shallowly here, so every field, serialized or not, is
				// copied as is and reference fields such as lists are shared with the original;
				// Unity's Instantiate copies only serialized data, into new values.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(from, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			root.name = from.name + "(Clone)";
			root.transform.position = position ?? from.transform.position;
			if (position.HasValue) root.transform.rotation = rotation;
			if (parent != null) root.transform.SetParent(parent, worldStays);
			if (from.activeSelf) root.SetActive(true);
			return map[original];
		}

		/// <summary>Copies the tree without messages: the copied root stays inactive until the caller activates it.</summary>
		static GameObject CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(from.name);
			go.activeSelfValue = parent != null && from.activeSelf;
			if (parent != null) go.transform.SetParent(parent, false);
			map[from] = go;
			foreach (Component c in from.components)
				map[c] = go.AddComponent(c.GetType());
			for (int i = 0; i < from.transform.childCount; i++)
				CloneTree(from.transform.GetChild(i).gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies the fields Unity serializes (public or [SerializeField]), remapping references into the copied tree.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object v;
					if (CloneValue(f.GetValue(from), f.FieldType, map, depth, out v)) f.SetValue(to, v);
				}
		}

		static bool CloneValue(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Delegate).IsAssignableFrom(type) || depth > 7) return false;
			if (type.IsValueType || type == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object mapped;
				if (v != null && map.TryGetValue((Object)v, out mapped)) result = mapped;
				return true;
			}
			// A null array, list or [Serializable] class field stays null in the copy here;
			// Unity's serializer keeps no null for these and gives the copy an empty array or
			// list, or a new instance.
			if (v == null) return type.IsArray || IsList(type) || IsCustomSerializable(type);
			if (type.IsArray)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (CloneValue(a.GetValue(i), type.GetElementType(), map, depth + 1, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (IsList(type))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e;
					list.Add(CloneValue(item, type.GetGenericArguments()[0], map, depth + 1, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (!IsCustomSerializable(type)) return false;
			result = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, result, map, depth + 1);
			return true;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsCustomSerializable(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
		}
	}
}

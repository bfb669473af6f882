// Stand-in for the Unity engine: Object, the base of every engine object (Unity's null, Instantiate, Destroy, Find)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_Id = ++s_NextId;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() => m_Id;
		public override int GetHashCode() => m_Id;
		public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

		// A destroyed object equals null while references to it remain, as in Unity
		internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		internal Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy.m_Id = ++s_NextId;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Serial.Clone(original, null, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Serial.Clone(original, parent, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Serial.Clone(original, null, position, rotation);

		public static void Destroy(Object obj, float t = 0f) => Life.DestroyLater(obj, t);
		public static void DestroyImmediate(Object obj) => Life.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			// A child object here marks its whole root tree as kept, while Unity only warns and
			// keeps nothing unless the object is a root.
			if (go != null) go.m_Transform.Root().m_GameObject.m_Kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			// Only components are searched, so asking for GameObject gives an empty array here,
			// whereas Unity returns the active GameObjects.
			foreach (GameObject go in Life.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c)) list.Add(c);
			var result = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(result);
			return result;
		}
	}
}

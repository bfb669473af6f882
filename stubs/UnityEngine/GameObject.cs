// Stand-in for the Unity engine: GameObject (components, active flag, placeholder look-ups)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly RectTransform m_Transform;
		internal bool m_Active = true;
		internal bool m_Placeholder;	// stands for a prefab's or scene's content: look-ups add what is missing
		internal bool m_Prefab;			// root of an object outside every scene
		internal bool m_Instance;		// root of an object made by Instantiate
		internal bool m_Kept;			// DontDestroyOnLoad
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			m_Transform = new RectTransform { m_GameObject = this };
			m_Components.Add(m_Transform);
			Life.s_Roots.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy =>
			m_Active && !m_Destroyed && (m_Transform.m_Parent != null ? m_Transform.m_Parent.m_GameObject.activeInHierarchy : !m_Prefab);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (activeInHierarchy == was) return;
			if (was) Life.Sleep(this); else Life.Wake(this);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches; a name with '/' is not taken as a path through the
			// hierarchy, as Unity's GameObject.Find takes it.
			foreach (GameObject go in Life.SceneObjects())
				if (go.m_Name == name && go.activeInHierarchy) return go;
			return null;
		}

		public Component AddComponent(Type componentType) => Life.AddComponent(this, componentType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal bool CanAdd(Type type) =>
			m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters;

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			// On a placeholder, a missing component of a concrete type is added and returned, so
			// the look-up never gives null there; Unity's GetComponent gives null when the object
			// has no such component.
			return CanAdd(type) ? AddComponent(type) : null;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(string type)
		{
			Type t = Life.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		List<Component> Collect(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			if (includeInactive || m_Active)
				foreach (GameObject go in Life.Tree(this, null, !includeInactive))
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c)) list.Add(c);
			return list;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<Component> list = Collect(typeof(T), includeInactive);
			if (list.Count > 0) return (T)(object)list[0];
			return CanAdd(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Collect(type, includeInactive).ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect(typeof(T), includeInactive).ConvertAll(c => (T)(object)c).ToArray();

		public void SendMessage(string methodName, object value = null) => Life.SendMessage(this, methodName, value);
	}
}

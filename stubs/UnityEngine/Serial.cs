// Stand-in for the Unity engine: serialized fields, the placeholders a scene or prefab would have held, and Instantiate's copy
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serial
	{
		const int kArrayPlaceholders = 8;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		// Public and [SerializeField] fields, not static/const/readonly/[NonSerialized], not delegates or dictionaries
		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Life.kAll))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !Skipped(f.FieldType))
						list.Add(f);
			return s_Fields[type] = list.ToArray();
		}

		// As Unity: only primitives, enums, strings, Objects, the engine's structs and [Serializable] types, or arrays/lists of them
		static bool Skipped(Type t) =>
			Element(t) != null ? Element(t).IsArray || Skipped(Element(t))
			: !(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsValueType && IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t));

		// The element type of an array or List<T>
		static Type Element(Type t) =>
			t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static bool IsPlainClass(Type t) =>
			t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
			&& !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

		static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

		// Placeholders

		internal static void Fill(Component c) => FillFields(c, c.m_GameObject, 0);

		static void FillFields(object target, GameObject owner, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				try { object value = Placeholder(f.FieldType, f.Name, owner, depth); if (value != null) f.SetValue(target, value); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static object Placeholder(Type t, string name, GameObject owner, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsInterface || t.IsAbstract && !t.IsArray) return null;
			Type e = Element(t);
			if (t.IsArray)
			{
				bool blanks = typeof(Object).IsAssignableFrom(e) && !e.IsAbstract;
				Array a = Array.CreateInstance(e, blanks ? kArrayPlaceholders : 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(e, name + i, owner, false), i);
				return a;
			}
			if (e != null) return Activator.CreateInstance(t);
			if (typeof(Object).IsAssignableFrom(t)) return Blank(t, name, owner, true);
			if (depth < 4 && IsPlainClass(t))
			{
				object o = Activator.CreateInstance(t, true);
				FillFields(o, owner, depth + 1);
				return o;
			}
			return null;
		}

		// A blank child object, a component on one, or a blank asset; the game's own components reuse a live one
		static Object Blank(Type t, string name, GameObject owner, bool reuse)
		{
			bool isComponent = typeof(Component).IsAssignableFrom(t);
			if (!isComponent && t != typeof(GameObject))
			{
				var asset = (Object)Activator.CreateInstance(t, true);
				asset.m_Name = name;
				return asset;
			}
			if (isComponent && reuse && !IsEngineType(t))
				foreach (GameObject go in Life.SceneObjects())
					foreach (Component c in go.m_Components)
						if (t.IsInstanceOfType(c) && !c.m_Destroyed && go.activeInHierarchy && Holds(CloneRoot(go), owner)) return c;
			int depth = 0;
			bool shown = false;
			for (Transform p = owner.m_Transform; p != null && p.m_GameObject.m_Placeholder; p = p.m_Parent) { depth++; shown |= p.m_GameObject.m_Instance; }
			if (depth > 6) return null;
			GameObject child = owner.m_Transform.NewChild(name).m_GameObject;
			if (!isComponent) return child;
			if (t.IsAssignableFrom(typeof(RectTransform))) return child.m_Transform;
			// A game component the scene does not hold: a window or panel left inactive until the code opens it;
			// in an instantiated prefab, part of what the prefab shows
			if (!IsEngineType(t) && !shown) child.m_Active = false;
			return child.AddComponent(t);
		}

		// The root of the instantiated tree that holds go, or null
		static Transform CloneRoot(GameObject go)
		{
			Transform p = go.m_Transform;
			while (p != null && !p.m_GameObject.m_Instance) p = p.m_Parent;
			return p;
		}

		// No clone, or a clone that holds the owner: a component in another clone is that clone's own
		static bool Holds(Transform root, GameObject owner)
		{
			if (root == null) return true;
			for (Transform p = owner.m_Transform; p != null; p = p.m_Parent) if (p == root) return true;
			return false;
		}

		// Instantiate: the whole tree, each component's serialized fields copied, references inside the tree remapped

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			root.m_Name = src.m_Name + "(Clone)";
			root.m_Instance = true;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			if (parent != null) root.m_Transform.Link(parent);
			if (position != null) { root.m_Transform.position = position.Value; root.m_Transform.localRotation = rotation; }
			if (root.activeInHierarchy) Life.Wake(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Name) { layer = src.layer, m_Active = src.m_Active, m_Placeholder = src.m_Placeholder };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_Transform.CopyFrom(src.m_Transform);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				if (copy is MonoBehaviour mb) Life.s_Behaviours.Add(mb);
				map[c] = copy;
			}
			foreach (Transform t in src.m_Transform.m_Children)
				CloneTree(t.m_GameObject, map).m_Transform.Link(go.m_Transform);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), map, depth));
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object clone) ? clone : o;
				case Array a:
					Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth), i);
					return b;
			}
			Type t = value.GetType();
			if (Element(t) != null)
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(Copy(item, map, depth));
				return list;
			}
			if (depth < 8 && IsPlainClass(t))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}

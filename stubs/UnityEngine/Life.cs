// Stand-in for the Unity engine: the player's object registry, life-cycle calls, coroutines, Invoke and Destroy
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Life
	{
		internal class Invoker { public MonoBehaviour owner; public string method; public double due; public float rate; }

		internal const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const double kEpsilon = 1e-6;

		internal static readonly List<GameObject> s_Roots = new List<GameObject>();		// root objects of the loaded scenes
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invoker> s_Invokes = new List<Invoker>();
		internal static readonly List<(Object obj, double due)> s_Doomed = new List<(Object, double)>();
		internal static readonly List<Component> s_Pending = new List<Component>();		// added while a scene is built
		internal static int s_Defer;
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		internal static void Clear()
		{
			s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Doomed.Clear(); s_Pending.Clear();
			s_Defer = 0;
		}

		internal static List<GameObject> Tree(GameObject go, List<GameObject> list = null, bool activeOnly = false)
		{
			list ??= new List<GameObject>();
			list.Add(go);
			foreach (Transform c in go.m_Transform.m_Children)
				if (!activeOnly || c.m_GameObject.m_Active) Tree(c.m_GameObject, list, activeOnly);
			return list;
		}

		internal static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject root in s_Roots) Tree(root, list);
			return list;
		}

		internal static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) found ??= t;
			}
			if (found != null) s_Types[name] = found;
			return found;
		}

		// The first instance method of that name and parameter count, public or private, anywhere in the class chain
		internal static MethodInfo Method(Type type, string name, int args = 0)
		{
			if (s_Methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(kAll))
					if (x.Name == name && !x.ContainsGenericParameters && x.GetParameters().Length == args) { m = x; break; }
			return s_Methods[(type, name, args)] = m;
		}

		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m != null && Call(mb, m) is IEnumerator routine && name == "Start") StartCoroutine(mb, routine, null);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			// Inactive objects still get the message here because activeInHierarchy is never
			// checked, whereas Unity's SendMessage sends nothing to inactive objects.
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m0 = Method(c.GetType(), name, 0), m1 = Method(c.GetType(), name, 1);
				if (m0 == null && m1 == null) continue;
				received = true;
				try
				{
					if (m1 != null && (value != null || m0 == null)) Call(c, m1, Argument(m1.GetParameters()[0].ParameterType, value));
					else Call(c, m0);
				}
				catch (Exception e) { Debug.LogException(e); }
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static object Argument(Type type, object value)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// Life cycle

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return go.m_Transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!go.m_Components.Exists(r.m_Type.IsInstanceOfType)) AddComponent(go, r.m_Type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
			if (s_Defer > 0) { s_Pending.Add(c); return c; }
			Serial.Fill(c);
			if (c is MonoBehaviour b && go.activeInHierarchy) Awaken(b);
			return c;
		}

		static bool Live(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken) { mb.m_Awoken = true; Message(mb, "Awake"); }
			if (!mb.m_OnEnabled && Live(mb)) { mb.m_OnEnabled = true; Message(mb, "OnEnable"); }
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			Message(mb, "OnDisable");
		}

		// The object became active in the hierarchy
		internal static void Wake(GameObject go)
		{
			if (s_Defer > 0) return;
			foreach (GameObject g in Tree(go, null, true))
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && g.activeInHierarchy) Awaken(mb);
		}

		// The object became inactive in the hierarchy: OnDisable, and its coroutines end
		internal static void Sleep(GameObject go)
		{
			foreach (GameObject g in Tree(go, null, true))
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, null); }
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.m_Awoken || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Awaken(mb); else Disable(mb);
		}

		// After a scene's build: placeholders for all new components, then Awake for all, then OnEnable for all
		internal static void EndBuild()
		{
			for (int i = 0; i < s_Pending.Count; i++) Serial.Fill(s_Pending[i]);
			s_Pending.Clear();
			s_Defer--;
			// Every pending Awake of the scene runs before the first OnEnable, whereas Unity calls
			// each script's OnEnable right after that script's own Awake, so an OnEnable here can
			// rely on later components already being awake.
			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (!mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) { mb.m_Awoken = true; Message(mb, "Awake"); }
			foreach (MonoBehaviour mb in all)
				if (mb.m_Awoken) Awaken(mb);
		}

		internal static void StartAll()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (mb.m_Awoken && !mb.m_Started && Live(mb)) { mb.m_Started = any = true; Message(mb, "Start"); }
			}
		}

		internal static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Live(mb)) { MethodInfo m = Method(mb.GetType(), name); if (m != null) Call(mb, m); }
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed) Message(mb, "OnApplicationQuit");
		}

		// Destroy

		internal static void DestroyLater(Object obj, float t)
		{
			if (obj) s_Doomed.Add((obj, EngineHost.s_Time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) DestroyTree(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component of " + obj.name + " is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) { c.m_GameObject.m_Components.Remove(c); DestroyComponent(c); }
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.activeInHierarchy) Sleep(go);
			go.m_Transform.Link(null);
			s_Roots.Remove(go);
			foreach (GameObject g in Tree(go))
			{
				foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
				g.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				Disable(mb);
				StopCoroutines(mb, null);
				if (mb.m_Awoken) Message(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
		}

		internal static void DestroyDue()
		{
			double now = EngineHost.s_Time + kEpsilon;
			var due = s_Doomed.FindAll(d => d.due <= now);
			s_Doomed.RemoveAll(d => d.due <= now);
			foreach (var d in due) DestroyNow(d.obj);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Coroutines.RemoveAll(co => co.m_Done);
			s_Invokes.RemoveAll(i => i.owner.m_Destroyed);
		}

		// Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = mb, m_Routine = routine, m_Method = method };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> match)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, mb) && (match == null || match(co))) co.m_Done = true;
		}

		// Runs the coroutine up to its next yield and notes what it waits for
		static void Step(Coroutine co)
		{
			object wait;
			try
			{
				if (!co.m_Routine.MoveNext()) { co.m_Done = true; return; }
				wait = co.m_Routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
			co.m_Frame = EngineHost.s_Frame;
			if (wait is IEnumerator inner) wait = StartCoroutine(co.m_Owner, inner, null);
			else if (wait is WaitForSeconds w) co.m_Until = EngineHost.s_Time + w.m_Seconds;
			co.m_Wait = wait;
		}

		static bool Ready(Coroutine co)
		{
			if (co.m_Frame >= EngineHost.s_Frame) return false;
			switch (co.m_Wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return EngineHost.s_Time + kEpsilon >= co.m_Until;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation op: return op.isDone;
				case Coroutine inner: return inner.m_Done;
				default: return true;
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
				bool resume;
				try { resume = endOfFrame ? co.m_Wait is WaitForEndOfFrame : Ready(co); }
				catch (Exception e) { Debug.LogException(e); co.m_Done = true; continue; }
				if (resume) Step(co);
			}
		}

		internal static void RunInvokes()
		{
			foreach (Invoker i in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(i) || i.owner.m_Destroyed || EngineHost.s_Time + kEpsilon < i.due) continue;
				if (i.rate > 0) i.due += i.rate; else s_Invokes.Remove(i);
				MethodInfo m = Method(i.owner.GetType(), i.method);
				if (m != null) Call(i.owner, m);
				else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}
}

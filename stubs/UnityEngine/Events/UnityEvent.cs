// Stand-in for the Unity engine: UnityEvent and the UnityAction delegates
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Listeners added from code are not serialized: a clone's event starts without them.
		[NonSerialized] List<Delegate> m_Calls;
		List<Delegate> Calls => m_Calls ??= new List<Delegate>();
		protected void Add(Delegate call) { if (call != null) Calls.Add(call); }
		protected void Remove(Delegate call) => Calls.RemoveAll(c => c.Equals(call));
		// A listener added or removed while the event runs takes effect on the next Invoke.
		protected Delegate[] Current => Calls.ToArray();
		public void RemoveAllListeners() => Calls.Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke() { foreach (UnityAction call in Current) call(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Current) call(arg0); }
	}
}

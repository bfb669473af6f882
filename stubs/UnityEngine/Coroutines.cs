// Stand-in for the Unity engine: coroutines and what they yield (waits, asynchronous operations)
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Method;
		internal object m_Wait;		// what the last yield returned
		internal int m_Frame;		// frame of the last step
		internal double m_Until;	// end of a WaitForSeconds
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	// Done at the start of the next frame
	public class AsyncOperation : YieldInstruction
	{
		internal Action m_Action;
		public bool isDone { get; private set; }
		public float progress => isDone ? 1f : 0f;

		internal void Complete()
		{
			try { m_Action?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			isDone = true;
		}
	}
}

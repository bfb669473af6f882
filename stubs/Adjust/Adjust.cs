// Stand-in for the Adjust SDK call that Logo makes: logs the event.
namespace com.adjust.sdk
{
	public static class Adjust
	{
		public static void Set_event(string eventToken) { UnityEngine.Debug.Log("Adjust event " + eventToken); }
	}
}

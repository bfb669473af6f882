// Stand-in for Unity's Social API: the local player of the active sign-in platform.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		string userName { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// Set by the sign-in platform's Activate (Social.Active in Unity).
		public static SocialPlatforms.ILocalUser localUser { get; set; }
	}
}

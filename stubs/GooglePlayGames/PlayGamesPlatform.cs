// Stand-in for the Google Play Games plug-in: signs the local player in with an id and a name of its own.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		// Set only by a test: Authenticate then reports failure.
		public static bool FailSignInForTests;
		public static bool DebugLogEnabled;

		static PlayGamesPlatform sInstance;
		public static PlayGamesPlatform Instance { get { return sInstance ?? (sInstance = new PlayGamesPlatform()); } }

		public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

		public static void InitializeInstance(PlayGamesClientConfiguration config) { sInstance = new PlayGamesPlatform(); }

		// Makes this the platform that Social.localUser answers for.
		public static PlayGamesPlatform Activate()
		{
			Social.localUser = Instance.localUser;
			return Instance;
		}

		public void Authenticate(Action<bool, string> callback)
		{
			localUser.Set(!FailSignInForTests);
			callback(localUser.authenticated, localUser.authenticated ? null : "sign-in failed");
		}

		public bool IsAuthenticated() { return localUser.authenticated; }

		public string GetIdToken() { return localUser.authenticated ? "idtoken-" + localUser.id : null; }

		public void SignOut() { localUser.Set(false); }
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public string id { get; private set; } = "";
		public string userName { get; private set; } = "";
		public bool authenticated { get; private set; }

		internal void Set(bool signedIn)
		{
			authenticated = signedIn;
			id = signedIn ? "g1000000001" : "";
			userName = signedIn ? "Player" : "";
		}
	}
}

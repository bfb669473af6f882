// Stand-in for the Unity engine: the player's part (folders, scene table, frame loop, virtual time); not in Unity's API
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string ResourcesPath;			// folder holding Resources (Assets/Resources)
		public static string WebRoot;				// folder serving every URL's path (Assets/cdn)
		public static string PersistentDataPath;	// what Application.persistentDataPath returns

		internal const double kFrameTime = 1.0 / 60;
		internal static double s_Time;
		internal static int s_Frame;
		internal static bool s_Quit;
		internal static string s_ActiveScene = "";
		static readonly List<AsyncOperation> s_Ops = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();

		public static bool QuitRequested => s_Quit;

		// The player presses the primary mouse button (or touches the screen) in the next frame
		public static void PressMouseButton() { s_MouseFrame = s_Frame + 1; }
		internal static int s_MouseFrame = -1;

		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		internal static string SceneName(int index) => index >= 0 && index < s_SceneOrder.Count ? s_SceneOrder[index] : "#" + index;

		// Destroys the objects not kept by DontDestroyOnLoad, then builds the scene and wakes what it made
		public static void LoadScene(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in Life.s_Roots.ToArray())
				if (!go.m_Kept) Life.DestroyNow(go);
			s_ActiveScene = name;
			Life.s_Defer++;
			try { build(); }
			finally { Life.EndBuild(); }
		}

		internal static AsyncOperation Queue(Action action)
		{
			var op = new AsyncOperation { m_Action = action };
			s_Ops.Add(op);
			return op;
		}

		public static void Frame()
		{
			s_Frame++;
			foreach (AsyncOperation op in s_Ops.ToArray()) { s_Ops.Remove(op); op.Complete(); }
			Life.StartAll();
			Life.Broadcast("Update");
			Life.RunCoroutines(false);
			Life.RunInvokes();
			Life.Broadcast("LateUpdate");
			Life.RunCoroutines(true);
			Life.DestroyDue();
			s_Time += kFrameTime * Time.timeScale;
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !s_Quit && !done(); i++) Frame();
			return done();
		}

		// Frames covering that much game time (real time while the game is paused by timeScale 0)
		public static void RunSeconds(float seconds)
		{
			double end = s_Time + seconds - 1e-6;
			int frames = (int)Math.Ceiling(seconds / kFrameTime - 1e-3);
			for (int i = 0; !s_Quit && (Time.timeScale > 0 ? s_Time < end : i < frames); i++) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject go in Life.s_Roots.ToArray()) Life.DestroyNow(go);
			foreach (Object o in Resources.s_Cache.Values) Life.DestroyNow(o);
			Resources.s_Cache.Clear();
			Life.Clear();
			s_Scenes.Clear();
			s_SceneOrder.Clear();
			s_Ops.Clear();
			s_ActiveScene = "";
			s_Time = 0;
			s_Frame = 0;
			s_MouseFrame = -1;
			s_Quit = false;
			Time.timeScale = 1f;
			PlayerPrefs.s_Loaded = false;
		}

		// The file or folder that serves a URL: WebRoot + the URL's path
		internal static string UrlToPath(string url)
		{
			if (WebRoot == null || url == null) return null;
			string path = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : url;
			return Path.Combine(WebRoot, path.TrimStart('/'));
		}
	}
}

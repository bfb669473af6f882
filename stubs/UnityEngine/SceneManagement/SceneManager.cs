// Stand-in for the Unity engine: SceneManager (scenes are the builds that the host registered)
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = EngineHost.s_ActiveScene };

		// Loaded at the start of the next frame
		public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(EngineHost.SceneName(sceneBuildIndex));
		public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.Queue(() => EngineHost.LoadScene(sceneName));
	}
}

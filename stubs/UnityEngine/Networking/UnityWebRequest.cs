// Stand-in for the Unity engine: UnityWebRequest and WWW, served from the web-root folder (no network)
using System.IO;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		public string url { get; }
		public DownloadHandler downloadHandler { get; }
		public bool isDone { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public string error { get; private set; }

		public UnityWebRequest(string url, DownloadHandler handler) { this.url = url; downloadHandler = handler; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

		// Done at the start of the next frame: the URL's path under the web root, or a 404
		public AsyncOperation SendWebRequest() => EngineHost.Queue(Fetch);

		void Fetch()
		{
			string path = EngineHost.UrlToPath(url);
			if (path == null) { isNetworkError = true; error = "Cannot resolve destination host"; }
			else if (!downloadHandler.Receive(path)) { isHttpError = true; error = "HTTP/1.1 404 Not Found"; }
			isDone = true;
		}
	}

	public class DownloadHandler
	{
		public string text { get; private set; }

		internal virtual bool Receive(string path)
		{
			if (!File.Exists(path)) return false;
			text = File.ReadAllText(path);
			return true;
		}
	}

	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		AssetBundle m_Bundle;

		internal override bool Receive(string path) => (m_Bundle = AssetBundle.LoadFromFile(path.TrimEnd('/'))) != null;

		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.m_Bundle;
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri, new DownloadHandlerAssetBundle());
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		readonly UnityWebRequest m_Request;

		public WWW(string url)
		{
			m_Request = UnityWebRequest.Get(url);
			m_Request.SendWebRequest();
		}

		public bool isDone => m_Request.isDone;
		public string error => m_Request.error;
		// A new blank texture each time, as in Unity, named after the file
		public Texture2D texture => new Texture2D { name = Path.GetFileName(EngineHost.UrlToPath(m_Request.url) ?? "") };
		public override bool keepWaiting => !isDone;
		public void Dispose() { }
	}
}

// Stand-in for the Unity engine: UnityWebRequest and WWW, served from the web-root folder (no network)
using System;
using System.IO;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public string url { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }

		public UnityWebRequest(string url, DownloadHandler handler) { this.url = url; downloadHandler = handler; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

		// Done at the start of the next frame: the URL's path under the web root, or a 404
		public UnityWebRequestAsyncOperation SendWebRequest() =>
			EngineHost.Queue(new UnityWebRequestAsyncOperation { webRequest = this }, Fetch);

		void Fetch()
		{
			string path = EngineHost.UrlToPath(url);
			if (path == null) { isNetworkError = true; error = "Cannot resolve destination host"; }
			else if (downloadHandler.Receive(path)) responseCode = 200;
			else { isHttpError = true; responseCode = 404; error = "HTTP/1.1 404 Not Found"; }
			isDone = true;
		}

		public void Dispose() { }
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

		internal override bool Receive(string path)
		{
			if (!Directory.Exists(path)) return false;
			m_Bundle = new AssetBundle { m_Folder = path, name = Path.GetFileName(path.TrimEnd('/')) };
			return true;
		}

		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.m_Bundle;
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri, new DownloadHandlerAssetBundle());
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest m_Request;
		Texture2D m_Texture;

		public WWW(string url)
		{
			m_Request = UnityWebRequest.Get(url);
			m_Request.SendWebRequest();
		}

		public string url => m_Request.url;
		public bool isDone => m_Request.isDone;
		public string error => m_Request.error;
		public string text => m_Request.downloadHandler.text;
		public Texture2D texture => m_Texture ??= new Texture2D { name = Path.GetFileName(EngineHost.UrlToPath(url) ?? "") };
		public override bool keepWaiting => !isDone;
		public void Dispose() { }
	}
}

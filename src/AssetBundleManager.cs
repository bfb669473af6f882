using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads asset bundles from CGame.sDownloadUrl + "/" + name and serves their assets. A failed
/// download is logged and counts as loaded with nothing in it, so its assets read as null.
/// </summary>
public class AssetBundleManager
{
    public static bool Initialized = false;

    static Dictionary<string, AssetBundle> m_bundles = new Dictionary<string, AssetBundle>();
    static Dictionary<string, AsyncOperation> m_downloads = new Dictionary<string, AsyncOperation>();

    internal static void clearAll()
    {
        m_bundles.Clear();
        m_downloads.Clear();
    }

    // 이미 받았거나 받는 중이면 무시
    public static void LoadAssetBundle(string bundleName)
    {
        if (m_bundles.ContainsKey(bundleName) || m_downloads.ContainsKey(bundleName))
            return;

        UnityWebRequest req = UnityWebRequestAssetBundle.GetAssetBundle(CGame.Instance.sDownloadUrl + "/" + bundleName);
        AsyncOperation op = req.SendWebRequest();
        m_downloads[bundleName] = op;
        BaseLoader.s_instance.StartCoroutine(Download(bundleName, req, op));
    }

    static IEnumerator Download(string bundleName, UnityWebRequest req, AsyncOperation op)
    {
        while (op.isDone == false)
            yield return null;

        AssetBundle bundle = null;
        if (req.isNetworkError || req.isHttpError)
            Debug.LogError("AssetBundle download failed: " + bundleName + " " + req.error);
        else
            bundle = DownloadHandlerAssetBundle.GetContent(req);

        m_bundles[bundleName] = bundle;
    }

    public static bool IsLoaded(string bundleName)
    {
        return m_bundles.ContainsKey(bundleName);
    }

    public static float GetProgressDownloading(string bundleName)
    {
        if (m_bundles.ContainsKey(bundleName))
            return 1f;

        AsyncOperation op;
        if (m_downloads.TryGetValue(bundleName, out op))
            return op.progress;
        return 0f;
    }

    /// <summary>
    /// Null when the bundle is not loaded or lacks the asset. Every caller passes bLogMissing false.
    /// </summary>
    public static T LoadAsset<T>(string bundleName, string assetName, bool bLogMissing) where T : Object
    {
        AssetBundle bundle;
        // A bundle never downloaded (the tool scenes) is the copy in StreamingAssets.
        if (!m_bundles.ContainsKey(bundleName) && !m_downloads.ContainsKey(bundleName))
            m_bundles[bundleName] = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/" + bundleName);
        if (m_bundles.TryGetValue(bundleName, out bundle) && bundle != null)
            return bundle.LoadAsset<T>(assetName);
        return null;
    }

    public static Sprite LoadSprite(string bundleName, string assetName)
    {
        return LoadAsset<Sprite>(bundleName, assetName, false);
    }

    // 다운로드 기록 정리 (받은 번들은 유지)
    public static void clearCache()
    {
        foreach (string bundleName in m_bundles.Keys)
            m_downloads.Remove(bundleName);
    }
}

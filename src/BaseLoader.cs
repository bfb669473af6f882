using UnityEngine;

/// <summary>
/// Kept object that runs the bundle downloads for AssetBundleManager. A new one (the first, or
/// after every object was destroyed) starts with no bundles loaded.
/// </summary>
public class BaseLoader : MonoBehaviour
{
    internal static BaseLoader s_instance = null;

    public static void init()
    {
        if (s_instance == null)
        {
            GameObject go = new GameObject("BaseLoader");
            DontDestroyOnLoad(go);
            s_instance = go.AddComponent<BaseLoader>();
            AssetBundleManager.clearAll();
        }
        AssetBundleManager.Initialized = true;
    }
}

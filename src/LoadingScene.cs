/*
 * Loads the scene named in GameData.ToSceneName, or scHeroManager when it is empty, and drives a
 * progress bar from the async load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScene : MonoBehaviour
{
    public GameObject loadingBarObj;

    void Start()
    {
        loadingBarObj.GetComponent<BaseProgress>().setProgressPercent(0.0f);
        StartCoroutine(loadStart());
    }

    IEnumerator loadStart()
    {
        string sceneName = GlobalSingleton<GameData>.instance.ToSceneName;
        if (sceneName == string.Empty)
        {
            sceneName = "scHeroManager";
        }

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            // Unity reports 0 to 1, usually stopping near 0.9 until activation, so the bar gets
            // about 0 to 90.
            float progress = (async.progress * 100.0f);
            loadingBarObj.GetComponent<BaseProgress>().setProgressPercent(progress);

            yield return true;
        }

    }
}

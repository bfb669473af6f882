/*
 * A lazily created overlay that persists across scenes: the first access to instance loads it from
 * Resources and marks it DontDestroyOnLoad. It covers scene loads started by changeScene and short
 * pauses started by delayTurn, hiding itself when each coroutine ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LoadingGirl : MonoBehaviour
{
    public GameObject loadingImage;

    public Text loadingLabel;

    private static LoadingGirl _instance;

    public static LoadingGirl instance
    {
        get
        {
            // Unity's null check is also true after the object is destroyed, so a new overlay is
            // loaded then.
            if (_instance == null)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("prefabs/LoadingGirl"));
                _instance = go.GetComponent<LoadingGirl>();

                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;

        }
    }

    void Start()
    {
    }


    public void showLoadingGirl()
    {
        gameObject.SetActive(true);

        loadingLabel.text = "";



        loadingLabel.gameObject.SetActive(true);
        loadingImage.SetActive(true);
    }

    public void hideLoadingGirl()
    {

        gameObject.SetActive(false);
        loadingLabel.gameObject.SetActive(false);
    }


    public void printLoadingLabel(string str)
    {
        loadingLabel.text = str;
    }


    public void delayTurn(float time = 0.5f)
    {
        gameObject.SetActive(true);
        StartCoroutine(delayCut(time));
    }

    public string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public void changeScene(string scName)
    {
        // WaitForSeconds uses scaled time, so a paused game would never finish the 0.5 second
        // wait.
        Time.timeScale = 1.0f;

        gameObject.SetActive(true);
        loadingImage.SetActive(true);

        // These two scenes get the overlay without the loading image.
        if (scName == ("scSearch") || scName == "scBattle")
        {
            loadingImage.SetActive(false);
        }
        StartCoroutine(loadStart(scName));
    }

    IEnumerator loadStart(string scName)
    {
        yield return new WaitForSeconds(0.5f);

        AsyncOperation async = SceneManager.LoadSceneAsync(scName);
        while (!async.isDone)
        {
            // Yields once per frame until the load completes.
            yield return true;
        }
        hideLoadingGirl();
    }

    IEnumerator delayCut(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}

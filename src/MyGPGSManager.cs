/*
 * Sets up Google Play Games sign-in for Unity. Setup must run first: it builds a configuration
 * with saved games enabled, activates the platform and sets bInit. SignIn authenticates and
 * reports "success" or "failure" to the caller's callback. GetTokens returns the ID token only
 * while the local user is authenticated. bLink keeps a linked flag in PlayerPrefs across sessions.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MyGPGSManager : MonoBehaviour
{
    public System.Action<string> callback_func1;
    public bool bInit;

    public bool bLink
    {
        set
        {
            if (value) PlayerPrefs.SetInt("GoogleLink", 1);
            else PlayerPrefs.SetInt("GoogleLink", 0);
        }
        // An unset key reads as 0, so the flag is false until it has been set to true.
        get { return PlayerPrefs.GetInt("GoogleLink") == 1; }
    }

    public void Setup()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
            .Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();
        bInit = true;

        print("MyGPGSManager Setup " + PlayGamesPlatform.Instance.IsAuthenticated());
    }

    public void SignIn(System.Action<string> _callback)
    {
        print("MyGPGSManager SignIn");
        callback_func1 = _callback;
        // The error message is ignored; the callback only ever receives one of the two strings.
        PlayGamesPlatform.Instance.Authenticate((bool result, string errorMessage) =>
        {
            print("MyGPGSManager SignIn " + result);
            if (result)
            {
                callback_func1("success");
            }
            else
            {
                callback_func1("failure");
            }
        });
    }

    public void SignOut()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    public string GetTokens()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // idToken
            string idToken = PlayGamesPlatform.Instance.GetIdToken();

            return idToken;
        }
        else
        {
            Debug.Log("접속되어있지 않습니다. PlayGamesPlatform.Instance.localUser.authenticated :  fail");
            // Callers get null when not signed in and must handle it.
            return null;
        }
    }
}

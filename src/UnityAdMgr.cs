/*
 * Wraps Unity Ads rewarded video. Start initializes the SDK. IsCanAds compares the ad count saved
 * in PlayerPrefs under "AdPlayCount" with a system-table limit. ShowRewardedAd keeps the caller's
 * callback and plays the placement if it is ready; otherwise it reports "fail" at once.
 * HandleShowResult reports "ok" only for a finished view, and raises and saves the count.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdMgr : MonoBehaviour
{
    // 스토어에 게임의 정확한 Game ID를 문자열로 입력해주세요.
    private const string google_game_id = "YOUR_GOOGLE_GAME_ID"; // game id
    private const string apple_game_id = "YOUR_APPLE_GAME_ID"; // game id

    // 리워드 비디오 광고를 위한 Placement ID를 문자열로 입력해주세요.
    private const string placement_id = "rewardedVideo";

    public System.Action<string> callback_func;

    public int play_count;

    // Use this for initialization
    void Start()
    {
        // 앱이 로딩될 때 광고를 준비합니다.
        Advertisement.Initialize(google_game_id);

    }

    public bool IsCanAds()
    {
        // The limit is read from the system table each call, so a table change takes effect
        // without a restart.
        int max_play_count = (int)CGameTable.Instance.Get_system_value(1043);

        // GetInt returns 0 when "AdPlayCount" has never been saved.
        play_count = PlayerPrefs.GetInt("AdPlayCount");

        // The check is strict, so the limit count itself is still allowed: with a limit of 5, a
        // count of 5 returns true and 6 returns false.
        if (play_count > max_play_count)
        {
            return false;
        }
        return true;
    }

    public void ShowRewardedAd(System.Action<string> _callback)
    {
        callback_func = _callback;
        // When no ad is ready, the callback runs synchronously with "fail" before this method
        // returns.
        if (Advertisement.IsReady(placement_id))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(placement_id, options);
        }
        else
        {
            callback_func("fail");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // The in-memory count holds what IsCanAds last read from PlayerPrefs. It is
                // incremented and written back.
                play_count++;
                PlayerPrefs.SetInt("AdPlayCount", play_count);

                callback_func("ok");
                break;
            case ShowResult.Skipped:
                callback_func("fail");
                break;
            case ShowResult.Failed:
                callback_func("fail");
                break;
            // Other results neither call the callback nor change the count.
            default:
                break;
        }
    }
}

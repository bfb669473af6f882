/*
 * Wraps the Google Mobile Ads SDK for banner, interstitial and rewarded ads in one Unity
 * component. Start initializes the SDK with the app id and immediately loads an interstitial.
 * Banner and rewarded ads load only when their own request methods run. Interstitial and rewarded
 * ads reload from their closed handlers, so each instance is shown once before a fresh one
 * replaces it.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class MyAdMob : MonoBehaviour
{
    /// <summary>
    /// When true, banner and interstitial requests are built without test devices. When false, the
    /// simulator, this device's unique identifier and the two listed ids are registered as test
    /// devices.
    /// </summary>
    public bool bPublish;
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardedAd rewardedAd;
    private readonly string test_deviceID1 = "YOUR_TEST_DEVICE_ID_1";
    private readonly string test_deviceID2 = "YOUR_TEST_DEVICE_ID_2";

    void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        print("AdMob:Initialize");
        RequestInterstitial();
    }


    void RequestBanner()
    {
        string adUnitId = "ca-app-pub-3940256099942544/6300978111"; //광고없는 테스트 유닛
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        bannerView.OnAdLoaded += HandleAdLoaded_banner;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad_banner;
        if (bPublish)
        {
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice(SystemInfo.deviceUniqueIdentifier)
                .AddTestDevice(test_deviceID1)
                .AddTestDevice(test_deviceID2)
                .Build();
            bannerView.LoadAd(request);
        }

        print("AdMob:RequestBanner");
    }
    /// <summary>
    /// True shows and false hides the banner built by RequestBanner, which must have run first.
    /// </summary>
    public void Show_bannerView(bool _view)
    {
        if (_view) { bannerView.Show(); }
        else
        {
            bannerView.Hide();
        }
    }
    public void HandleAdLoaded_banner(object sender, EventArgs args)
    {
        print("AdMob:HandleAdLoaded_banner");
    }

    public void HandleAdFailedToLoad_banner(object sender, AdFailedToLoadEventArgs args)
    {
        print("AdMob:HandleAdFailedToLoad_banner " + args.Message);
    }




    void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-3940256099942544/1033173712"; //광고없는 테스트 유닛

        // Each request builds a new InterstitialAd; the closed handler calls back into this method
        // to get the next one.
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdClosed += HandleOnAdClosed_interstitial;

        if (bPublish)
        {
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
        else
        {
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice(SystemInfo.deviceUniqueIdentifier)
                .AddTestDevice(test_deviceID1)
                .AddTestDevice(test_deviceID2)
                .Build();
            interstitial.LoadAd(request);
        }
    }
    /// <summary>
    /// The closed ad is destroyed before RequestInterstitial overwrites the field, so the old
    /// instance is released rather than just dropped.
    /// </summary>
    public void HandleOnAdClosed_interstitial(object sender, EventArgs args)
    {
        print("HandleOnInterstitialAdClosed event received.");
        interstitial.Destroy();

        RequestInterstitial();
    }
    /// <summary>
    /// Does nothing until the ad has finished loading, so a call right after Start or right after a
    /// close may show nothing.
    /// </summary>
    public void Show_interstitial()
    {
        if (interstitial.IsLoaded())
        {
            print("Show_interstitial");
            interstitial.Show();
        }
    }


    /// <summary>
    /// Subscribes all six rewarded-ad handlers and always builds a plain request, ignoring
    /// bPublish.
    /// </summary>
    private void RequestRewardedAd()
    {
        string adUnitId = "ca-app-pub-3940256099942544/5224354917"; //광고없는 테스트 유닛
        rewardedAd = new RewardedAd(adUnitId);

        rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        rewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        rewardedAd.OnAdOpening += HandleRewardedAdOpening;
        rewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.OnAdClosed += HandleRewardedAdClosed;

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request);
    }
    /// <summary>
    /// Unlike RequestRewardedAd, this subscribes only the loaded, reward and closed handlers, so
    /// load failures, show failures and openings go unlogged for ads made here.
    /// </summary>
    public void CreateAndLoadRewardedAd()
    {
        string adUnitId = "ca-app-pub-3940256099942544/5224354917"; //광고없는 테스트 유닛
        rewardedAd = new RewardedAd(adUnitId);

        rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.OnAdClosed += HandleRewardedAdClosed;

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request);
    }
    private void Show_rewardedAd()
    {
        if (rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
        }
    }


    public void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdLoaded event received");
    }

    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardedAdFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardedAdOpening(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdOpening event received");
    }

    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardedAdFailedToShow event received with message: " + args.Message);
    }


    /// <summary>
    /// Reloading on close keeps a rewarded ad ready for the next Show_rewardedAd; every replacement
    /// comes from CreateAndLoadRewardedAd.
    /// </summary>
    public void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdClosed event received");
        CreateAndLoadRewardedAd();
    }

    /// <summary>
    /// Only logs the reward type and amount; nothing is granted here.
    /// </summary>
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardedAdRewarded event received for "
                        + amount.ToString() + " " + type);
    }
}

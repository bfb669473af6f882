// Stand-in for Google Mobile Ads (AdMob): every ad loads at once, shows at once and finishes.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }

			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdErrorEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdFailedToLoadEventArgs : AdErrorEventArgs { }

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		/// <summary>
		/// Raises OnAdLoaded synchronously and never OnAdFailedToLoad, unlike the real SDK, which
		/// loads over the network and reports later.
		/// </summary>
		public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public void Show() { }
		public void Hide() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { }
		public bool IsLoaded() { return true; }
		public void Show() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
		public void Destroy() { }
	}

	public class RewardedAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;

		public RewardedAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
		public bool IsLoaded() { return true; }

		public void Show()
		{
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			// Raises opening, reward (type "reward", amount 1) and closed at once, where the real
			// SDK waits for the user to watch the ad.
			OnUserEarnedReward?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

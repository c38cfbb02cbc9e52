// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads finish loading on the next frame
// and showing one only prints and raises its events; nothing is shown or paid.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class Reward : EventArgs { }

	// What both ad types share: loading on the next frame, and the events around a shown ad.
	public abstract class AdBase
	{
		protected bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected void LoadNextFrame()
		{
			Engine.nextFrame.Add(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		protected void Show(string kind, Action whileOpen)
		{
			Console.WriteLine("Google ads: " + kind + " shown");
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			whileOpen();
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { LoadNextFrame(); }

		public void Show() { Show("interstitial", () => { }); }

		public void Destroy() { loaded = false; }
	}

	public class RewardBasedVideoAd : AdBase
	{
		public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted, OnAdCompleted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { LoadNextFrame(); }

		public void Show()
		{
			Show("rewarded video", () =>
			{
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward());
				OnAdCompleted?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}

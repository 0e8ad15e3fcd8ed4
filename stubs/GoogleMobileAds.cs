/*
 * Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api). No network: a load
 * succeeds unless AdViewer says no ad is available, banners print when shown or hidden, and a
 * reward video "plays" at once, rewarding only a viewer who watches it to the end.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>Stand-in only: what the host says of the ads and the person watching them.</summary>
	public static class AdViewer
	{
		public static bool available = true;
		public static bool watchToEnd = true;
	}

	public enum AdPosition { Top, Center }

	public class AdSize
	{
		internal string name;
		public static readonly AdSize SmartBanner = new AdSize { name = "banner" };
		public static readonly AdSize MediumRectangle = new AdSize { name = "rectangle" };
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public class Reward : EventArgs { public string Type = "continue"; public double Amount = 1; }

	public class BannerView
	{
		readonly AdSize size;
		bool shown;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; }
		public void LoadAd(AdRequest request) { }
		public void Show() { if (!shown) Debug.Log("[ad] " + size.name + " shown"); shown = true; }
		public void Hide() { if (shown) Debug.Log("[ad] " + size.name + " hidden"); shown = false; }
		public void Destroy() { Hide(); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = AdViewer.available; }
		public bool IsLoaded() { return loaded; }
		public void Show() { loaded = false; Debug.Log("[ad] interstitial"); OnAdClosed?.Invoke(this, EventArgs.Empty); }
		public void Destroy() { loaded = false; }
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = AdViewer.available;
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() { return loaded && AdViewer.available; }

		public void Show()
		{
			loaded = false;
			Debug.Log("[ad] AdMob reward video " + (AdViewer.watchToEnd ? "watched to the end" : "skipped"));
			if (AdViewer.watchToEnd) OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

/*
 * Stand-in for the maio video ad SDK (global class Maio), with the same rules as the AdMob
 * stand-in: an ad can be shown while AdViewer says one is available, and it counts as skipped
 * unless the viewer watches it to the end.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Maio
{
	public enum FailReason { AdStockOut }

	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string, FailReason> OnFailed;
	public static event Action<string> OnClosedAd;
	static bool started;

	public static void Start(string mediaId) { started = true; }

	public static bool CanShow() { return started && AdViewer.available; }

	public static void Show()
	{
		if (!CanShow())
		{
			OnFailed?.Invoke("zone", FailReason.AdStockOut);
			return;
		}
		bool skipped = !AdViewer.watchToEnd;
		Debug.Log("[ad] maio video " + (skipped ? "skipped" : "watched to the end"));
		OnFinishedAd?.Invoke("zone", skipped ? 5 : 30, skipped, "");
		OnClosedAd?.Invoke("zone");
	}
}

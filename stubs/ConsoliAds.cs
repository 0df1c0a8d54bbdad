// Stand-in for the ad service's SDK (ConsoliAds and its wrapper ConsoliPELDERIXUtills): it shows
// nothing and logs what it would show. A rewarded video counts as watched at once.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdCompletedEvent;

	public string RateUsURL () => "https://store.example/rate";
	public string MoreFunURL () => "https://store.example/more";

	internal static void RewardedVideoCompleted () => onRewardedVideoAdCompletedEvent?.Invoke ();
}

public static class ConsoliPELDERIXUtills
{
	/// <summary>Set by removeAds: from then on ads and banners show nothing.</summary>
	public static bool adsRemoved;

	static void Show (string what)
	{
		if (!adsRemoved) {
			Debug.Log ("Ad: " + what);
		}
	}

	public static void showAd (int place) => Show ("interstitial " + place);
	public static void showBanner () => Show ("banner shown");
	public static void hideBanner () => Debug.Log ("Ad: banner hidden");
	public static void showExitAd () => Show ("exit");
	public static void sendFeedbackEmail () => Debug.Log ("Feedback email");

	public static void showRewardedVideo ()
	{
		Debug.Log ("Ad: rewarded video watched");
		ConsoliAds.RewardedVideoCompleted ();
	}

	public static void removeAds ()
	{
		adsRemoved = true;
		Debug.Log ("Ad: ads removed");
	}
}

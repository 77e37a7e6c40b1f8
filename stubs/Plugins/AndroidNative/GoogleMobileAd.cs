// Stand-in for Stan's Android Native AdMob: interstitials load and show on later frames; what was shown is recorded.
using System;
using UnityEngine;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public string interstitialUnitId;

	public void SetInterstisialsUnitID(string id)
	{
		interstitialUnitId = id;
	}
}

public static class GoogleMobileAd
{
	public static bool IsInited;
	public static bool interstitialLoaded;
	public static int interstitialsShown;

	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialOpened;
	public static event Action OnInterstitialClosed;

	public static void Init()
	{
		IsInited = true;
	}

	public static void LoadInterstitialAd()
	{
		if (!IsInited) return;
		Host.Later(() =>
		{
			interstitialLoaded = true;
			if (OnInterstitialLoaded != null) OnInterstitialLoaded();
		});
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		interstitialsShown++;
		Host.Later(() =>
		{
			// Nothing is shown: opened and closed fire back to back, where a real interstitial
			// stays up until the user closes it.
			if (OnInterstitialOpened != null) OnInterstitialOpened();
			if (OnInterstitialClosed != null) OnInterstitialClosed();
		});
	}

	internal static void HostReset()
	{
		IsInited = false;
		interstitialLoaded = false;
		interstitialsShown = 0;
		OnInterstitialLoaded = null;
		OnInterstitialOpened = null;
		OnInterstitialClosed = null;
	}
}

/*
 * A debug panel for interstitial ads through GoogleMobileAd. OnGUI draws buttons that initialise
 * the ad module with the unit ID from GRead.VIDEO_AD_UNIT and that check and show an ad, and each
 * action is added to a log string drawn below. Event handlers keep isAdReady in step with the ad
 * loading, opening and closing, and a closed ad starts loading the next one.
 */
using UnityEngine;

public class TestAdScript : MonoBehaviour {
	
	private string str;
	private bool isAdReady;
	
	/// <summary>
	/// str starts as null, which string concatenation treats as empty, so the first line needs no
	/// setup.
	/// </summary>
	void addString(string s){
		str += s + "\n";
	}
	
	void OnGUI()
	{
		if ( GUI.Button( new Rect(10,10, 100, 100), "Init AD") )
		{
			isAdReady = false;
			GoogleMobileAd.Init();
			SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(GRead.VIDEO_AD_UNIT);
			
			OnDestroy(); // an earlier Init's handlers go first
			GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
			GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
			GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
			
			GoogleMobileAd.LoadInterstitialAd();
			addString("admob init()");
			addString("admob unit id set");
		}
		
		if ( GUI.Button( new Rect(120,10, 100, 100), "isInit") )
		{
			addString("ad initialised: " + GoogleMobileAd.IsInited);
		}
		
		if ( GUI.Button( new Rect(230,10, 100, 100), "load ad") )
		{
			addString("loading ad: ");
		}
		
		// OnGUI redraws every frame, so this caption always shows the current isAdReady.
		if ( GUI.Button( new Rect(340,10, 100, 100), "ad loaded: " + isAdReady) )
		{
		}
		
		if ( GUI.Button( new Rect(10,120, Screen.width - 20, 50), "start ad") )
		{
			addString("calling admob intestitial");
			GoogleMobileAd.ShowInterstitialAd();
		}
		
		GUI.Label(new Rect(10, 240, 1000, 1000), str);
	}
	
	void OnDestroy()
	{
		GoogleMobileAd.OnInterstitialLoaded -= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened -= OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
	}
	
	void OnInterstisialsLoaded()
	{
		isAdReady = true;
	}
	
	void OnInterstisialsOpen()
	{
		isAdReady = false;
	}
	
	void OnInterstisialsClosed()
	{
		GoogleMobileAd.LoadInterstitialAd();
		isAdReady = false;
	}
}

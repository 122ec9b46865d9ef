/*
 * Wraps ad calls for AdMob, Upsight and MoPub, and each request or show is skipped when
 * PreferenceManager.AdsRemoved is set. The AdMob interstitial lives in one static field. Each
 * request replaces it, and showing a loaded one subscribes to its close event so the next one is
 * requested at once. MoPub goes through LoadMopub and then ShowMopub, which choose video or
 * interstitial from the stored AD_COUNT and track progress in MoPubManager.INTERSTITIAL_AD_STATE.
 * Only LoadMopub increments the count, so ShowMopub picks the same kind from the unchanged value.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using Tapdaq;

public class AdManager {
	/// <summary>
	/// PlayerPrefs key under which AD_COUNT is stored, so the video/interstitial rotation carries
	/// on from the stored value instead of restarting at zero.
	/// </summary>
	public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
	public const int SKIP_AD_TILL = 0;

	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";

	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_LEVEL_SELECT = "level_select";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_INAPPOPEN = "iap_open";

	/// <summary>
	/// PLATFORM holds the same value as P_ANDROID.
	/// </summary>
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = 0;

	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";

	public static bool TAPJOY_INIT;
	public static BannerView bannerView;
	/// <summary>
	/// The current AdMob interstitial. It is null until the first RequestAdMobInterstitial call and
	/// is replaced by every later one.
	/// </summary>
	public static InterstitialAd interstitial;

	public static int AD_COUNT_SESSION = 0;

	/// <summary>
	/// Every read and write goes straight to PlayerPrefs with a default of 0, so AD_COUNT++ is one
	/// stored read followed by one stored write.
	/// </summary>
	public static int AD_COUNT {
		get {
			return PlayerPrefs.GetInt(AD_COUNT_PREFERENCE, 0);
		}
		set {
			PlayerPrefs.SetInt(AD_COUNT_PREFERENCE, value);
		}
	}

	public static void RequestAdMobInterstitial()
	{
		if (PreferenceManager.AdsRemoved)
			return;

		// A new InterstitialAd is created on every request; any earlier one is destroyed first.
		if (interstitial != null)
			interstitial.Destroy();
		interstitial = new InterstitialAd(AdMob_AllInterstitial);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		Debug.Log("RequestAdMobInterstitial");
	}

	public static void ShowAdmobInterstitial()
	{
		if (PreferenceManager.AdsRemoved)
			return;

		// When nothing is loaded, the call becomes a fresh request instead of a show, so a later
		// call may find an ad ready.
		if (interstitial != null && interstitial.IsLoaded())
		{
			// The handler is attached to this instance only. Because the next request replaces the
			// instance, it fires for this ad's close and loads the following one.
			interstitial.AdClosed += (object sender, EventArgs e) => {
				RequestAdMobInterstitial();
			};
			interstitial.Show();
			Debug.Log("ShowAdmonInterstitial");
		}
		else
		{
			RequestAdMobInterstitial();
		}
	}

	/// <summary>
	/// These handlers only write a log line and change no state.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	/// <summary>
	/// Finds the tagged object and its component on every access; nothing is cached.
	/// </summary>
	public static UpsightAdmanager upSightAdmanager {
		get {
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}

	public static void ShowPHContent(string tag)
	{
		if (!PreferenceManager.AdsRemoved)
		{
			upSightAdmanager.SendContentRequest(tag);
		}
	}

	static void LoadMopubInterstitial()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
		if (!PreferenceManager.AdsRemoved)
		{
			// Requests only when the state is neither LOADED nor LOADING, so repeated calls do not
			// stack requests. The state becomes LOADING right after the request is sent.
			if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
				MoPub.requestInterstitialAd(MP_AllInterstitial, string.Empty);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
			}
			else
			{
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void LoadMopubVideo()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
		if (!PreferenceManager.AdsRemoved)
		{
			// Video shares INTERSTITIAL_AD_STATE with the interstitial, so a loaded or loading
			// interstitial also stops a video request, and the reverse.
			if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED && MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
				MoPub.requestInterstitialAd(MP_VIDEO, string.Empty);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
			}
			else
			{
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	static void ShowMopubINTERSTITIAL()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		if (!PreferenceManager.AdsRemoved)
		{
			Debug.Log("AD_LOG: Mopub full show");
			// Shows only from LOADED and then sets SHOWN, which lets the next LoadMopub call
			// request again.
			if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
			{
				MoPub.showInterstitialAd(MP_AllInterstitial);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOWN;
			}
			else
			{
				Debug.Log("AD_LOG: Ad is not ready. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void ShowMopubVideo()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		if (!PreferenceManager.AdsRemoved)
		{
			Debug.Log("AD_LOG: Mopub video show");
			if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
			{
				MoPub.showInterstitialAd(MP_VIDEO);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOWN;
			}
			else
			{
				Debug.Log("AD_LOG: Ad is not ready. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void ShowMopub()
	{
		if (AD_COUNT > 0)
		{
			// Same rule as LoadMopub, applied to the unchanged count. Counts 1, 3, 6 and 9 give
			// video; 2, 4, 5, 7 and 8 give interstitial; a count of 0 shows nothing.
			if (AD_COUNT == 1 || AD_COUNT % 3 == 0)
			{
				Debug.Log("AD_LOG: ADManager.ShowMopubVideo");
				ShowMopubVideo();
			}
			else
			{
				Debug.Log("AD_LOG: ADManager.ShowMopubInterstitial");
				ShowMopubINTERSTITIAL();
			}
		}
	}

	public static void LoadMopub()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopub");
		// Incremented before the choice, so the very first call sees 1 and loads a video. The
		// increment happens even when ads are removed, because that check sits inside the two load
		// methods.
		AD_COUNT++;
		if (AD_COUNT > 0)
		{
			if (AD_COUNT == 1 || AD_COUNT % 3 == 0)
			{
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
				LoadMopubVideo();
			}
			else
			{
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
				LoadMopubInterstitial();
			}
		}
	}
}

public delegate void AdAvailableDelegate(AdTypes ad, AdSizes size);
public delegate void RewardUserDelegate(TDVideoReward ad);
public delegate void TapdaqReadyDelegate();

public enum AdSizes {
    Small,
    Medium,
    Large,
}

public enum AdTypes {
    CPOverAll,
    CPCategory,
    Video,
    Interstitial,
    Rewarded,
    None,
}

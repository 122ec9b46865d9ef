// Stand-in for the MoPub ads plug-in as this game customised it (MoPub, MoPubManager with its
// INTERSTITIAL_AD_STATE, MoPubAndroid): a requested interstitial or video is reported loaded on a
// later frame, where MoPubManager's handler sets the state to LOADED; a shown ad is reported
// dismissed on a later frame. Nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public static class MoPub
{
    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        SdkHost.Later(() => SdkHost.Get<MoPubManager>().onInterstitialLoaded(adUnitId));
    }

    public static void showInterstitialAd(string adUnitId)
    {
        MoPubManager manager = SdkHost.Get<MoPubManager>();
        if (!manager.loadedAds.Remove(adUnitId))
        {
            Debug.Log("MoPub: no interstitial loaded for " + adUnitId);
            return;
        }
        Debug.Log("MoPub: interstitial " + adUnitId + " shown");
        SdkHost.Later(() => SdkHost.Get<MoPubManager>().onInterstitialDismissed(adUnitId));
    }
}

public class MoPubManager : MonoBehaviour
{
    public enum INTERSTITIAL_STATES { LOADED, LOADING, SHOWN }

    // SHOWN also stands for "no ad held", so a first request may load.
    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.SHOWN;

    static MoPubManager() { StandIn.ResetHooks += () => INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.SHOWN; }

    internal readonly HashSet<string> loadedAds = new HashSet<string>();

    internal void onInterstitialLoaded(string adUnitId)
    {
        loadedAds.Add(adUnitId);
        INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
        Debug.Log("MoPub: interstitial loaded for " + adUnitId);
    }

    internal void onInterstitialDismissed(string adUnitId)
    {
        Debug.Log("MoPub: interstitial dismissed for " + adUnitId);
    }
}

public static class MoPubAndroid
{
    // How many times the app reported itself opened (a conversion ping to the ad network).
    public static int applicationOpenReports { get; private set; }
    static MoPubAndroid() { StandIn.ResetHooks += () => applicationOpenReports = 0; }

    public static void reportApplicationOpen()
    {
        applicationOpenReports++;
        Debug.Log("MoPub: application open reported");
    }
}

// Stand-in for the Google Mobile Ads (AdMob) plug-in: an interstitial that a request reports
// loaded on a later frame and that, shown, reports closed on a later frame. Nothing is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            SdkHost.Later(() => loaded = true);
        }

        public bool IsLoaded() { return loaded; }

        public void Destroy() { }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob: interstitial " + adUnitId + " is not loaded");
                return;
            }
            loaded = false;
            Debug.Log("AdMob: interstitial " + adUnitId + " shown");
            SdkHost.Later(() => AdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}

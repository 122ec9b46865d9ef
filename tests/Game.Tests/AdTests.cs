// Ads: MoPub video/interstitial alternation by the saved AD_COUNT, AdMob interstitial, Upsight
// placements, nothing when ads are removed; Tapjoy connect, Tapstream tracker, Tapdaq cross-promo check.
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// The expected sequences below are written in these two unit ids, which the load and show log
    /// lines end with.
    /// </summary>
    const string Video = AdManager.MP_VIDEO, Interstitial = AdManager.MP_AllInterstitial;

    /// <summary>
    /// Said keeps the part after the prefix of each logged message that starts with it, in logging
    /// order. With an empty prefix it gives every message whole, which the Contains checks use.
    /// </summary>
    static string[] Said(string prefix)
    {
        return Debug.Entries.Where(e => e.message.StartsWith(prefix)).Select(e => e.message.Substring(prefix.Length)).ToArray();
    }

    [Fact]
    public void EachLevelLoadsAndShowsVideoOrInterstitialByTheSavedCount()
    {
        // Each round expects LOADED after two frames and SHOWN straight after ShowMopub, so a load
        // must finish within two frames and a show must take effect in the call itself.
        for (int i = 0; i < 6; i++)
        {
            AdManager.LoadMopub();   // as the HUD does when a level starts
            StandIn.Frame(); StandIn.Frame();
            Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
            AdManager.ShowMopub();   // and when it ends
            Assert.Equal(MoPubManager.INTERSTITIAL_STATES.SHOWN, MoPubManager.INTERSTITIAL_AD_STATE);
        }

        // counts 1, 3 and 6 load video; counts 2, 4 and 5 load interstitials
        var expected = new[] { Video, Interstitial, Video, Interstitial, Interstitial, Video };
        Assert.Equal(expected, Said("MoPub: interstitial loaded for "));
        // Only the lines ending in " shown" are kept, because the "loaded for" lines share the
        // same prefix.
        Assert.Equal(expected.Select(u => u + " shown"), Said("MoPub: interstitial ").Where(s => s.EndsWith(" shown")));
        // Six loads leave the saved count at 6, so each LoadMopub call raises it by one, which
        // gives the counts 1 to 6 above.
        Assert.Equal(6, PlayerPrefs.GetInt("AD_COUNT_PREFERENCE"));
    }

    [Fact]
    public void TheCountCarriesAcrossSessions()
    {
        // The count is saved and read back from the stored prefs, so the next load starts from 2
        // and raises it to 3, and count 3 picks the video unit.
        AdManager.AD_COUNT = 2;
        PlayerPrefs.Save();
        StandIn.ReloadPlayerPrefs();

        AdManager.LoadMopub();
        StandIn.Frame(); StandIn.Frame();

        Assert.Equal(3, AdManager.AD_COUNT);
        Assert.Equal(new[] { Video }, Said("MoPub: interstitial loaded for "));
    }

    [Fact]
    public void ALoadingOrLoadedAdBlocksANewRequestAndNothingShowsBeforeItLoads()
    {
        // Trace: a show at count 0 does nothing, the load raises the count to 1 and starts the
        // video, the show while LOADING does nothing, the load at count 2 is refused, and
        // LoadMopubVideo after the frames is refused because the video has loaded. One load line
        // and no shown line remain.
        AdManager.ShowMopub();   // count 0: nothing
        AdManager.LoadMopub();
        AdManager.ShowMopub();   // still loading
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADING, MoPubManager.INTERSTITIAL_AD_STATE);
        AdManager.LoadMopub();   // count 2 would be an interstitial, but the video is loading
        StandIn.Frame(); StandIn.Frame();
        AdManager.LoadMopubVideo();
        StandIn.Frame(); StandIn.Frame();

        Assert.Equal(new[] { Video }, Said("MoPub: interstitial loaded for "));
        Assert.DoesNotContain(Said("MoPub: interstitial "), s => s.EndsWith(" shown"));
    }

    [Fact]
    public void NothingLoadsOrShowsWhenAdsAreRemoved()
    {
        var upsight = Make<UpsightAdmanager>("Upsight", "UpsightManager");
        PreferenceManager.AdsRemoved = true;

        AdManager.LoadMopub();
        AdManager.LoadMopubVideo();
        AdManager.ShowAdmobInterstitial();
        AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);
        StandIn.Run(0.1f);
        // The state is forced to LOADED so that the show call itself must be stopped by the
        // removed-ads check. The last assertion expects the state left as it was set.
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
        AdManager.ShowMopub();

        Assert.Empty(Said("MoPub: "));
        Assert.Null(AdManager.interstitial);
        Assert.Empty(upsight.contentShown);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADED, MoPubManager.INTERSTITIAL_AD_STATE);
    }

    [Fact]
    public void AdMobInterstitialLoadsFirstThenShowsAndReloadsWhenClosed()
    {
        AdManager.ShowAdmobInterstitial();   // none loaded: only a load starts
        // The first ad object is kept so that the later NotSame check can show that closing it put
        // a new object in its place.
        var first = AdManager.interstitial;
        StandIn.Frame(); StandIn.Frame();
        Assert.True(first.IsLoaded());

        AdManager.ShowAdmobInterstitial();
        // The expected text is matched exactly as the message is logged, spelling included.
        Assert.Contains("ShowAdmonInterstitial", Said(""));
        StandIn.Frame(); StandIn.Frame();   // closed: a new one is requested

        Assert.NotSame(first, AdManager.interstitial);
        StandIn.Frame(); StandIn.Frame();
        Assert.True(AdManager.interstitial.IsLoaded());
    }

    [Fact]
    public void UpsightPlacementGoesToTheTaggedManager()
    {
        var upsight = Make<UpsightAdmanager>("Upsight", "UpsightManager");
        AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);
        StandIn.Frame(); StandIn.Frame();
        Assert.Equal(new[] { "game_launch" }, upsight.contentShown);
    }

    [Fact]
    public void TapjoyConnectsOnAndroidAndReportsTheInstallAction()
    {
        Make<CustomTapJoyScript>();
        // A tenth of a second, about six frames at the default step, gives the connect callback
        // time to report success and the install action.
        StandIn.Run(0.1f);
        Assert.True(TapjoyPlugin.connected);
        Assert.Equal(new[] { "YOUR_TAPJOY_INSTALL_ACTION_ID" }, TapjoyPlugin.completedActions);
        Assert.Contains("C#: HandleTapjoyConnectSuccess", Said(""));
    }

    [Fact]
    public void TapstreamTrackerStartsAndSurvivesSceneLoads()
    {
        var tracker = Make<TapStreamManager>();
        StandIn.Frame();
        Assert.Equal("YOUR_TAPSTREAM_ACCOUNT", Tapstream.instance.accountName);

        Application.LoadLevel("Menu");
        StandIn.Frame(); StandIn.Frame();
        // As with the engine's Object, a destroyed component compares equal to null here, so this
        // fails if the level load destroyed the tracker.
        Assert.True(tracker != null);
    }

    [Fact]
    public void TapstreamIsSkippedOnAmazonBuilds()
    {
        // The flag is set before the manager is made, so its start already sees an Amazon build
        // and creates no tracker.
        Constants.isAmazonBuild = true;
        Make<TapStreamManager>();
        StandIn.Frame();
        Assert.Null(Tapstream.instance);
    }

    [Fact]
    public void CrossPromoCheckReportsEachMissingOrWrongSetting()
    {
        var handler = Make<NORRELIATapdaqHandler>();
        handler.errorText = Make<TextMesh>();
        handler.errorPanel = new GameObject("ErrorPanel");
        handler.errorPanel.SetActive(false);
        var tapdaq = Make<TapdaqManager>();
        Make<NORRELIADefaultCPChecker>();
        StandIn.Frame();
        Assert.Equal("Default CP URL is empty or null\nDefault CP image is not set", handler.errorText.text);
        Assert.True(handler.errorPanel.activeSelf);

        handler.errorPanel.SetActive(false);
        tapdaq.DefaultCPURL = "https://example.com/promo";
        tapdaq.DefaultCPImageLarge = Sprite.Create(null, new Rect(0, 0, 500, 500), Vector2.zero);
        Make<NORRELIADefaultCPChecker>();
        StandIn.Frame();
        // The leading newline shows that the URL line now adds an empty string while the separator
        // stays, and that only the 500x500 image is reported.
        Assert.Equal("\nDefault CP image size should be 750x750", handler.errorText.text);

        handler.errorPanel.SetActive(false);
        tapdaq.DefaultCPImageLarge = Sprite.Create(null, new Rect(0, 0, 750, 750), Vector2.zero);
        Make<NORRELIADefaultCPChecker>();
        StandIn.Frame();
        Assert.Equal("", handler.errorText.text);
        Assert.False(handler.errorPanel.activeSelf);
    }
}

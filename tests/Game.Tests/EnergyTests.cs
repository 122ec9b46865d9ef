// Energy: EnergyManager (refill, save on pause/quit, time away), its bars, the menu's energy view,
// GenericTimer and the Android reminder plug-in (AndroidJava stand-in records the calls).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnergyTests : GameTest
{
    /// <summary>
    /// Every recorded call to the reminder plug-in starts with this prefix; PluginCalls filters on
    /// it, and AppExitDelay counts its length to find where the arguments begin.
    /// </summary>
    const string Plugin = "com.velmevo.fuelPushManager.MainActivity.";

    // The energy objects as the scene holds them (defaults: 100 units refilled over 600 s, 10 a level).
    static EnergyManager Energy()
    {
        // The object stays inactive until both components are attached, so neither component's
        // Awake or OnEnable runs before the other exists.
        var go = new GameObject("FuelService");
        go.tag = "FuelServiceManager";
        go.SetActive(false);
        go.AddComponent<FuelPushServiceHandler>();
        var energy = go.AddComponent<EnergyManager>();
        go.SetActive(true);
        // One frame lets the start-up code run, so callers read the energy as it stands after
        // launch.
        StandIn.Frame();
        return energy;
    }

    static void ClosedSecondsAgo(double seconds)
    {
        // Stores DateTime.Now, moved back by the given seconds, as text under the close-time key,
        // so launch or resume counts that many seconds as time spent away.
        PlayerPrefs.SetString("gameclosetime", DateTime.Now.AddSeconds(-seconds).ToString());
    }

    /// <summary>
    /// Keeps the order of recording, so Last() is always the most recent plug-in call.
    /// </summary>
    static string[] PluginCalls() { return AndroidJavaObject.recordedCalls.Where(c => c.StartsWith(Plugin)).ToArray(); }

    // The reminder delay (ms) of the last appExit call; the other arguments are fixed.
    static int AppExitDelay()
    {
        // Last with a predicate throws when no appExit call was recorded, so a missing reminder
        // fails the test here.
        string call = PluginCalls().Last(c => c.StartsWith(Plugin + "appExit("));
        Assert.EndsWith(", 172800, -100, -100, -100, -100)", call);
        // The 8 characters skipped are "appExit(", so the substring starts at the delay; for
        // example "appExit(90000, 172800, ...)" splits to "90000" and returns 90000.
        return int.Parse(call.Substring(Plugin.Length + 8).Split(',')[0]);
    }

    [Fact]
    public void ALevelSpendsEnergyThatRefillsAndTimeAwayCountsAfterPause()
    {
        Energy();
        Assert.Equal(new[] { Plugin + "StopService()" }, PluginCalls());  // launch cancels the reminder
        Assert.Equal(100f, EnergyManager.EnergyValue);

        // Each spend takes a level's 10 units: 100, then 90, then 80.
        EnergyManager.UseEnergy();
        EnergyManager.UseEnergy();
        Assert.Equal(80f, EnergyManager.EnergyValue, 1);
        StandIn.Run(30f, 0.1f);  // 100 units in 600 s: 5 in 30 s
        Assert.Equal(85f, EnergyManager.EnergyValue, 1);
        Assert.Equal(30f, EnergyManager.TimeTillNextEnergy, 0);  // half a tenth of 600 s to go

        StandIn.Pause(true);
        // The saved value is a fraction of the full bar: 85 of 100 units is 0.85.
        Assert.Equal(0.85f, PreferenceManager.getEnergyValue(), 2);
        Assert.InRange((DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds, 0, 2);
        // The delay is in milliseconds: 15 missing units at 6 s each is 90 s, or 90000 ms; the
        // range allows for the frames between the reading and the pause.
        Assert.InRange(AppExitDelay(), 89900, 90100);  // 15 units to go: 90 s

        // The close time is overwritten after the pause, so resume adds exactly the minute: 85 +
        // 10 = 95.
        ClosedSecondsAgo(60);  // a minute away: 10 units more
        StandIn.Pause(false);
        Assert.Equal(95.0, EnergyManager.EnergyValue, 0.5);
        Assert.Equal(Plugin + "StopService()", PluginCalls().Last());
    }

    [Fact]
    public void LaunchRestoresSavedEnergyPlusTimeClosedUpToFull()
    {
        // Each case gives the saved fraction, the seconds away (negative means no close time is
        // stored) and the expected units. 0.5 gives 50; 0.5 plus 120 s (20 units) gives 70; 0.9
        // plus 3600 s would be 690, which is capped at 100.
        foreach (var (saved, away, expected) in new[] { (0.5f, -1.0, 50f), (0.5f, 120.0, 70f), (0.9f, 3600.0, 100f) })
        {
            // Each case resets first, so one case's scene and saved values do not carry into the
            // next.
            StandIn.Reset();
            PreferenceManager.setEnergyValue(saved);
            if (away >= 0) ClosedSecondsAgo(away);
            Energy();
            Assert.Equal(expected, EnergyManager.EnergyValue, 0);
        }
        StandIn.Reset();
        Application.platform = RuntimePlatform.WindowsPlayer;  // elsewhere nothing is loaded at start
        PreferenceManager.setEnergyValue(0.5f);
        Energy();
        Assert.Equal(0f, EnergyManager.EnergyValue, 0);
    }

    [Fact]
    public void EnergyRulesForPlayingRefillingAndRemainingTime()
    {
        Energy();
        PreferenceManager.setEnergyValue(0.1f);
        StandIn.Pause(false);  // resume reads exactly 10 units
        Assert.True(EnergyManager.HasEnoughEnergyToPlay());  // exactly a level's 10 is enough
        EnergyManager.incEnergy();  // a tenth of the bar, saved
        Assert.Equal(20f, EnergyManager.EnergyValue, 3);
        Assert.Equal(0.2f, PreferenceManager.getEnergyValue(), 4);
        // 20 units leaves 80 to refill; at 6 s a unit, that is 480 s.
        Assert.Equal(480f, EnergyManager.RemainingSeconds, 2);
        Assert.True(EnergyManager.HasEnoughEnergyToPlay());
        // Starting from 20, the three spends give 10, then 0, and then stay at 0.
        EnergyManager.UseEnergy();
        EnergyManager.UseEnergy();
        EnergyManager.UseEnergy();
        Assert.Equal(0f, EnergyManager.EnergyValue);  // never below empty
        Assert.Equal(0f, PreferenceManager.getEnergyValue());
        // An empty bar needs the whole refill time: 100 units at 6 s each is 600 s.
        Assert.Equal(600f, EnergyManager.RemainingSeconds);

        EnergyManager.FillEnergy();
        Assert.Equal(100f, EnergyManager.EnergyValue);
        Assert.Equal(1f, PreferenceManager.getEnergyValue());
        Assert.Equal(0f, EnergyManager.RemainingSeconds);
        EnergyManager.incEnergy();  // never above full
        Assert.Equal(100f, EnergyManager.EnergyValue);
    }

    [Fact]
    public void QuitSavesEnergyAndSchedulesTheReminderOnlyWithNotificationsOn()
    {
        PreferenceManager.setEnergyValue(0.25f);
        Energy();
        StandIn.Quit();
        // 0.25 of the bar is 25 units, and quitting saves it unchanged.
        Assert.Equal(0.25f, PreferenceManager.getEnergyValue(), 3);
        Assert.InRange((DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds, 0, 2);
        // 75 missing units at 6000 ms each is 450000 ms; the lower bound allows for a little
        // refill during the frames since launch.
        Assert.InRange(AppExitDelay(), 449900, 450000);  // 75 units to go: 450 s

        EnergyManager.FillEnergy();
        StandIn.Pause(true);  // full: no delay, -2000 instead
        Assert.Equal(-2000, AppExitDelay());

        PreferenceManager.setNotificationStatus(false);
        // With notifications off, the number of plug-in calls must not change across a pause and a
        // quit, so neither schedules a reminder.
        int calls = PluginCalls().Length;
        StandIn.Pause(true);
        StandIn.Quit();
        Assert.Equal(calls, PluginCalls().Length);
    }

    [Fact]
    public void EnergyBarScalesToTheValueWithinItsRange()
    {
        PreferenceManager.setEnergyValue(0.5f);
        // With the manager disabled, nothing refills, so the saved 0.5 stays at 50 units while the
        // bar is read.
        Energy().enabled = false;  // hold the value still
        var go = new GameObject("bar");
        // The bar is built inactive so that max is set before its enable-time code runs.
        go.SetActive(false);
        var bar = go.AddComponent<EnergyBar>();
        bar.max = 100;
        go.SetActive(true);
        StandIn.Run(0.6f);
        // 50 units of a max of 100 gives an x scale of 0.5.
        Assert.Equal(0.5f, go.transform.localScale.x, 3);
        bar.updateBar(250f);  // clamped to full
        StandIn.Run(0.6f);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        // SetEnergyValues passes units, not a fraction, to the bar: 30 of 100 gives 0.3.
        EnergyManager.SetEnergyValues(30f);  // the bar hears units, as on enable
        StandIn.Run(0.6f);
        Assert.Equal(0.3f, go.transform.localScale.x, 3);

        bar.valueText = new GameObject("t").AddComponent<TextMesh>();
        bar.defaultScale = 0.05f;
        bar.valueText.text = "30+5";  // the value before "+"
        // With no argument, updateBar reads its number from valueText, so "30+5" gives 30 and a
        // scale of 30/100 = 0.3.
        bar.updateBar();
        Assert.Equal(0.3f, go.transform.localScale.x, 4);
        bar.updateBar(true);  // inverse: 1 - 0.3 + default
        Assert.Equal(0.75f, go.transform.localScale.x, 4);
        bar.valueText.text = "0";
        bar.updateBar();
        // A value of zero gives defaultScale, 0.05, rather than 0.
        Assert.Equal(0.05f, go.transform.localScale.x, 4);
    }

    [Fact]
    public void MenuEnergyViewRefillsOneUnitFromALoadedVideoElseShowsTheNotification()
    {
        // 0.3 of the bar is read here as 3 units.
        PreferenceManager.setEnergyValue(0.3f);
        var s = MenuScene.Build();
        StandIn.Frame();
        s.energy.enabled = false;  // hold the value still
        s.menu.energyRefillSound.clip = Resources.Load<AudioClip>("refill");
        // With the interstitial still loading, the refill press has no video to show.
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
        s.menu.SendMessage("OnEnergyRefillPressed");  // no video yet
        StandIn.Run(0.8f);
        Assert.Equal(Vector3.zero, s.menu.Notification.transform.localPosition);
        // The notification moves to the local origin, and the energy stays at 3.
        Assert.Equal(3f, EnergyManager.EnergyValue, 3);

        s.menu.SendMessage("onNotificationRetryPressed");  // retries after 1 s, video loaded by then
        // The state is set to loaded before the retry's 1 s delay ends, so the retry finds a
        // video, shows it (the state becomes SHOWN) and adds one unit: 3 becomes 4.
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
        StandIn.Run(1.1f);
        Assert.Equal(4f, EnergyManager.EnergyValue, 3);
        Assert.Equal(MoPubManager.INTERSTITIAL_STATES.SHOWN, MoPubManager.INTERSTITIAL_AD_STATE);
        Assert.True(s.menu.energyRefillSound.isPlaying);
        StandIn.Run(0.8f);
        // By then the energy panel has been moved to y 1000, and the menu bar shows 0.4 for the 4
        // units.
        Assert.Equal(new Vector3(0, 1000, 0), s.menu.Energy.transform.localPosition);
        Assert.Equal(0.4f, s.menu.mEnergyBar.transform.localScale.x, 3);

        EnergyManager.FillEnergy();
        // When full, the energy view shows the full message and hides the fill button.
        s.menu.SendMessage("OnEnergyPressed");
        Assert.Equal("YOUR ENERGY IS CURRENTLY FULL", s.menu.energyFillText.text);
        Assert.False(s.menu.energyFillButton.activeSelf);
    }

    [Fact]
    public void AVideoRefillAddsOneUnitToTheEnergyRefilledSinceTheLastSpend()
    {
        PreferenceManager.setEnergyValue(0.3f);
        var s = MenuScene.Build();
        StandIn.Frame();
        EnergyManager.UseEnergy();  // 2 units, saved
        StandIn.Run(120f, 0.1f);    // a unit a minute: 4 by now
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
        // The refill must build on the 4 units reached by refilling, not the 2 saved at the spend,
        // so the result is 5 rather than 3.
        s.menu.SendMessage("OnEnergyRefillPressed");
        Assert.Equal(5f, EnergyManager.EnergyValue, 1);
    }

    [Fact]
    public void GenericTimersKeepTheirValueByIdAndCountTimeAway()
    {
        PreferenceManager.setGenericTimerValue("chest", 0.25f);
        ClosedSecondsAgo(60);
        // Each timer is built inactive so its id is set before its enable-time code reads the
        // saved value for that id.
        GenericTimer Timer(string id)
        {
            var go = new GameObject(id);
            go.SetActive(false);
            var t = go.AddComponent<GenericTimer>();
            t.id = id;
            go.SetActive(true);
            return t;
        }
        GenericTimer chest = Timer("chest"), spin = Timer("spin");
        Assert.Equal(0.35f, chest.TimerPercentage, 2);  // 150 s saved + 60 s away of 600
        // "spin" has no saved value, so only the 60 s away count: 60/600 = 0.1.
        Assert.Equal(0.1f, spin.TimerPercentage, 2);
        StandIn.Run(60f, 0.1f);
        // Another 60 s brings "chest" to 270 of 600 s, which TimerValue reports as 45.
        Assert.Equal(45.0, chest.TimerValue, 0.5);
        Assert.Equal(330.0, chest.RemainingSeconds, 2.0);  // the close time is kept to the second

        StandIn.Pause(true);
        // Pausing saves each timer under its own id: "chest" at 270/600 = 0.45, and "spin" at
        // 120/600 = 0.2.
        Assert.Equal(0.45f, PreferenceManager.getGenericTimerValue("chest"), 2);
        Assert.Equal(0.2f, PreferenceManager.getGenericTimerValue("spin"), 2);
        spin.FillTimer();
        // FillTimer saves a full 1 at once, without waiting for a pause, and leaves 0 s remaining.
        Assert.Equal(1f, PreferenceManager.getGenericTimerValue("spin"));
        Assert.Equal(0f, spin.RemainingSeconds);
    }
}

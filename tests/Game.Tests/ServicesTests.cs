// Play services, analytics and local notifications.
using System;
using System.Linq;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Wrapper;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>
    /// The survival-kills board id, used by every score check in this class.
    /// </summary>
    const string Board = PlayServicesManager.LEADERBOARD_ID_SURVIVAL_KILLS;

    /// <summary>
    /// The cast throws InvalidCastException unless a PlayGamesPlatform is the active platform;
    /// through it the tests read submitted scores and how often the board was shown.
    /// </summary>
    static PlayGamesPlatform Play { get { return (PlayGamesPlatform)Social.Active; } }

    // Play services: the menu's leaderboard button signs in first (submitting the survival best), then shows the board.
    [Fact]
    public void LeaderboardButtonSignsInSubmitsSurvivalBestThenShowsBoard()
    {
        // A best of 12 is saved first, so signing in has something positive to submit.
        PreferenceManager.setSurvivalMax(12);
        Make<GameState>();
        StandIn.Run(0.2f);
        var menu = Make<MainMenu>();
        StandIn.Frame();

        // The first press only starts sign-in: it completes within 0.05 s and submits the best of
        // 12, but the board is not shown yet.
        menu.OnLeaderboardPressed();
        Assert.False(PlayServicesManager.isSignedIN());
        StandIn.Run(0.05f);
        Assert.True(PlayServicesManager.isSignedIN());
        Assert.Equal(new long[] { 12 }, Play.ScoresOf(Board));
        Assert.Equal(0, Play.leaderboardShown);

        // Once signed in, a press shows the board.
        menu.OnLeaderboardPressed();
        Assert.Equal(1, Play.leaderboardShown);
    }

    // GameState's LoginPlayServices (started in Awake) signs in 3 s after boot and loads the achievements.
    [Fact]
    public void BootSignsInAfterThreeSecondsAndRecordsTheLogin()
    {
        Make<GameState>();
        // At 2.9 s the player is still signed out; by 3.3 s sign-in is done, HasLogIn is saved and
        // the achievements load is logged.
        StandIn.Run(2.9f, 0.1f);
        Assert.False(Social.localUser.authenticated);
        StandIn.Run(0.4f, 0.1f);
        Assert.True(Social.localUser.authenticated);
        Assert.True(PreferenceManager.HasLogIn);
        Assert.Contains(Debug.Entries, e => e.message == "GPGUI: Loaded Achievements: 0");
    }

    [Fact]
    public void ScoresGoOnlyWhenSignedInAndSignInSubmitsOnlyAPositiveBest()
    {
        PlayGamesPlatform.Activate();
        // A score submitted while signed out is dropped, and ShowLeaderboard only signs in; with
        // no saved best, sign-in submits nothing.
        PlayServicesManager.SubmitScoreSurvialKills(5);
        PlayServicesManager.ShowLeaderboard(); // signed out: signs in instead of showing
        StandIn.Run(0.05f);
        Assert.True(PlayServicesManager.isSignedIN());
        Assert.Empty(Play.ScoresOf(Board));
        Assert.Equal(0, Play.leaderboardShown);

        // Signed in, a score goes straight to the board.
        PlayServicesManager.SubmitScoreSurvialKills(7);
        Assert.Equal(new long[] { 7 }, Play.ScoresOf(Board));
    }

    // The survival result screen raises the best, then submits it: through PlayServicesManager's
    // sign-in when signed out, and to the same board when already signed in.
    [Fact]
    public void SurvivalResultScreenSubmitsTheNewBestToTheSurvivalBoard()
    {
        PlayGamesPlatform.Activate();
        Constants.isGameOver = true;
        Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
        // The last run of 15 beats the best of 10, so 15 is shown as the best and is submitted
        // once sign-in finishes.
        PreferenceManager.setSurvivalMax(10);
        PreferenceManager.setSurvLast(15);
        var go = new GameObject("LevelWinFail");
        go.SetActive(false);
        var screen = go.AddComponent<LevelWinFail>();
        screen.HudItems = new GameObject("Hud");
        screen.survivalTitle = new GameObject("SurvivalTitle");
        screen.ReviveButton = new GameObject("Revive");
        screen.WinTitle = new GameObject("Win");
        screen.LoseTitle = new GameObject("Lose");
        screen.surenmkilled = new GameObject().AddComponent<TextMesh>();
        screen.surMaxKilled = new GameObject().AddComponent<TextMesh>();
        screen.cashcollected = new GameObject().AddComponent<TextMesh>();

        go.SetActive(true);
        Assert.Equal("15", screen.surMaxKilled.text);
        StandIn.Run(0.05f);
        Assert.Equal(new long[] { 15 }, Play.ScoresOf(Board));

        // Enabling the screen again with 20 submits at once, without waiting, because the player
        // is already signed in, and raises the saved best to 20.
        PreferenceManager.setSurvLast(20);
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(new long[] { 15, 20 }, Play.ScoresOf(Board));
        Assert.Equal(20, PreferenceManager.getSurvivalMax());
    }

    [Fact]
    public void PlayGamesVideoEnumsKeepTheNumbersTheirCommentsGive()
    {
        Assert.Equal(new[] { 0, 1 }, new[] { (int)VideoCaptureMode.File, (int)VideoCaptureMode.Stream });
        Assert.Equal(new[] { 2, 3, 4 }, new[] { (int)VideoCaptureOverlayState.Started, (int)VideoCaptureOverlayState.Stopped, (int)VideoCaptureOverlayState.Dismissed });
        Assert.Equal(new[] { 0, 3 }, new[] { (int)VideoQualityLevel.SD, (int)VideoQualityLevel.FullHD });
        // TOP with CENTER_HORIZONTAL gives 0x31; LEFT combined with CENTER_HORIZONTAL is still
        // LEFT, so LEFT's bits already include CENTER_HORIZONTAL's.
        Assert.Equal(0x31, (int)(Gravity.TOP | Gravity.CENTER_HORIZONTAL));
        Assert.Equal(Gravity.LEFT, Gravity.LEFT | Gravity.CENTER_HORIZONTAL);
    }

    // Analytics: the menu's welcome tutorial logs its design event through GAManager to GameAnalytics.
    [Fact]
    public void WelcomeTutorialLogsItsDesignEventToGameAnalytics()
    {
        var go = new GameObject("Tutorial");
        go.SetActive(false);
        // Enabling the tutorial hides its option buttons, and in its first frame exactly one
        // design event, "Welcome", is sent with no value.
        var tutorial = go.AddComponent<Tank3DBeforePlayTutorial>();
        tutorial.scroll = new GameObject("Scroll").AddComponent<BoxCollider>();
        tutorial.OptionsButtons = new[] { new GameObject("Options").transform };
        go.SetActive(true);
        StandIn.Frame();

        Assert.False(tutorial.OptionsButtons[0].gameObject.activeSelf);
        var e = Assert.Single(GA_Wrapper.Events);
        Assert.Equal("design", e.Category);
        Assert.Equal("Welcome", e.EventId);
        Assert.Null(e.Value);
    }

    // HudScript and EnemySpawnManager pass a score of 0: it is still sent as a score.
    [Fact]
    public void ProgressionWithScoreZeroIsSentAsAScore()
    {
        // A score of 0 still comes through as the value 0, not as a missing value; the status and
        // the three names are joined with colons into the event id.
        GAManager.Instance.LogProgressionEvent(GAProgressionStatus.Complete, "Castle", "MissionComplete", "Mission3", 0);
        var e = Assert.Single(GA_Wrapper.Events);
        Assert.Equal("progression", e.Category);
        Assert.Equal("Complete:Castle:MissionComplete:Mission3", e.EventId);
        Assert.Equal(0, e.Value);
    }

    [Fact]
    public void DesignAndProgressionSendAValueOnlyWhenOneIsGiven()
    {
        // A design or progression event shows "= value" only when a value was passed, so passing 0
        // is kept apart from passing nothing.
        GA_Design.NewEvent("NoValue");
        GA_Design.NewEvent("Zero", 0f);
        GA_Progression.NewEvent(GAProgressionStatus.Start, "World1");
        GA_Progression.NewEvent(GAProgressionStatus.Fail, "World1", 0);
        GA_Progression.NewEvent(GAProgressionStatus.Complete, "World1", "Level3", 250);

        Assert.Equal(new[] { "design NoValue", "design Zero = 0", "progression Start:World1",
            "progression Fail:World1 = 0", "progression Complete:World1:Level3 = 250" },
            GA_Wrapper.Events.Select(e => e.ToString()));
    }

    [Fact]
    public void BusinessErrorAndResourceEventsPassThroughWithGooglePlayAsStore()
    {
        // The Google Play business event records "google_play" as its store, keeps the receipt and
        // signature, and uses the amount as its value.
        GA_Business.NewEventGooglePlay("USD", 99, "Cash", "cash1", "Store", "receipt", "sig");
        GA_Error.NewEvent(GAErrorSeverity.Warning, "low memory");
        // The error message is kept in Fields but left out of the text form; the resource event
        // joins flow type, currency, item type and item id with colons.
        GA_Resource.NewEvent(GAResourceFlowType.Sink, "Coins", 2.5f, "Weapon", "bat");

        var business = GA_Wrapper.Events[0];
        Assert.Equal("google_play", business.Fields["store"]);
        Assert.Equal("receipt", business.Fields["receipt"]);
        Assert.Equal("sig", business.Fields["signature"]);
        Assert.Equal(99, business.Value);
        Assert.Equal("low memory", GA_Wrapper.Events[1].Fields["message"]);
        Assert.Equal("error Warning", GA_Wrapper.Events[1].ToString());
        Assert.Equal("resource Sink:Coins:Weapon:bat = 2.5", GA_Wrapper.Events[2].ToString());
    }

    // Local notifications: pausing the game schedules the come-back notifications, resuming clears them, quitting
    // schedules them again.
    [Fact]
    public void PauseSchedulesComeBackNotificationsResumeClearsThemQuitSchedulesAgain()
    {
        // Both managers are needed; after 4 s the startup clearing, done after 3.5 s, is over
        // before the pause.
        Make<EnergyManager>();
        Make<LocalPushNotificationManager>();
        StandIn.Run(4f, 0.1f); // Start clears what an earlier session left, after 3.5 s

        StandIn.Pause(true);
        Assert.Equal(new[] { 1, 2, 3, 4 }, LocalNotification.Scheduled.Select(n => n.id));  // energy full: no energy reminder
        Assert.Equal(5, PreferenceManager.GetNotificationCount());

        // Resuming cancels every scheduled notification.
        StandIn.Pause(false);
        Assert.Empty(LocalNotification.Scheduled);

        // Quitting schedules the same four come-back notifications again.
        StandIn.Quit();
        Assert.Equal(4, LocalNotification.Scheduled.Count);
    }

    [Fact]
    public void NotificationsCarryTheirMessagesAndDelaysWithEnergyDueWhenFull()
    {
        Make<EnergyManager>();
        var push = Make<LocalPushNotificationManager>();
        StandIn.Frame();
        // Energy 40 of 100, filling at 100 per 600 s, needs (100 - 40) / 100 × 600 = 360 s.
        EnergyManager.SetEnergyValues(40f); // 40 of 100 over 600 s: full in 360 s
        // Registering directly schedules five notifications: after 1 day, 2 days, 1 hour, 2 hours
        // and the 360 s until energy is full; rounding to 10 s absorbs the time the call takes.
        push.RegisterNotification();

        var n = LocalNotification.Scheduled;
        Func<int, double> delay = i => (n[i].due - DateTime.Now).TotalSeconds;
        // The first notification uses one of two come-back messages.
        Assert.Contains(n[0].message, new[] { "My lord, come back! We need you", "Your Army Needs You." });
        Assert.Equal(new[] { 86400.0, 172800, 3600, 7200, 360 }, Enumerable.Range(0, 5).Select(i => Math.Round(delay(i) / 10) * 10));

        // The daily gift type has its own fixed message.
        Assert.Equal("My lord, Daily Gift is here. Go get it",
            new notificationRegisterInstances { type = notificationRegisterInstances.notificationType.dailyGift }.getMessage());
        Assert.Equal("", new notificationRegisterInstances { type = notificationRegisterInstances.notificationType.chest }.getMessage());
    }
}

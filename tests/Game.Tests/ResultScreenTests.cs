// Level result screens: LevelCompleteFailScript (medal from the level clock, texts, rate-us,
// retry/home/next/level selection) and LevelWinFail (survival kills and cash, revive, score, toast).
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultScreenTests : GameTest
{
    /// <summary>
    /// Creates a named object, inactive when asked, so screens and panels can start hidden.
    /// </summary>
    static GameObject Obj(string name, bool active = true) { var go = new GameObject(name); go.SetActive(active); return go; }

    // Every GameObject and TextMesh field of the screen filled as its scene would hold them.
    static T Screen<T>(string name) where T : MonoBehaviour
    {
        // The screen object starts inactive, so its enable logic runs only when a test activates
        // it.
        var s = Obj(name, false).AddComponent<T>();
        // Only public instance fields are filled; GameObject fields start inactive, so each assert
        // shows what the screen turned on, while TextMesh fields sit on active objects.
        foreach (var f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(s, Obj(f.Name, false));
            if (f.FieldType == typeof(TextMesh)) f.SetValue(s, Obj(f.Name).AddComponent<TextMesh>());
        }
        return s;
    }

    // The air-combat result screen with a player whose level clock was started by directStart.
    static LevelCompleteFailScript CompleteFail()
    {
        // A frame runs before directStart, so the player's own startup comes first and the level
        // clock starts afterwards.
        var player = Make<PlayerScript>("Player");
        player.timer = player.gameObject.AddComponent<Timer>();
        StandIn.Frame();
        player.directStart(Vector3.zero);
        // An object tagged SpawnManager is placed in the scene under that tag next to the screen.
        Obj("SpawnManager").tag = "SpawnManager";
        var s = Screen<LevelCompleteFailScript>("LevelFailComplete");
        s.player = player;
        s.rateUs = Obj("RateUs", false).AddComponent<RateUsScript>();
        s.completeSound = s.gameObject.AddComponent<AudioSource>();
        // Two sections shown and two destroy texts hidden, which the screen is expected to reveal
        // one after another.
        s.DestroySections = new[] { Obj("s0"), Obj("s1") };
        s.DestroyText = new[] { Obj("t0", false), Obj("t1", false) };
        return s;
    }

    [Fact]
    public void WonLevelShowsGoldMedalKillsAndAnimatedStatsThenNextContinues()
    {
        var s = CompleteFail();
        // Three enemies, and kill counts of 4 and 2 that the screen prints as plane kills;
        // totalEnemies reads 0 once the screen is shown.
        Constants.totalEnemies = 3;
        Constants.kill_count_classic1 = 4;
        Constants.kill_count_copter = 2;
        // A playing audio source tagged enemy, which the screen is expected to stop when it
        // appears.
        var enemy = Make<AudioSource>("Enemy", "enemy");
        enemy.clip = (AudioClip)System.Activator.CreateInstance(typeof(AudioClip), true);
        enemy.Play();
        int continued = 0;
        LevelCompleteFailScript.OnContinuePressed += () => continued++;

        s.gameObject.SetActive(true);
        Assert.Equal(Constants.Android_Scene.LEVELFAILCOMPLETE, Constants.Current_Scene);
        Assert.False(enemy.isPlaying);
        Assert.True(s.WinText.activeSelf);
        Assert.False(s.FailText.activeSelf);
        Assert.True(s.btnContinue.activeSelf);
        Assert.True(s.GoldMedal.activeSelf);
        Assert.False(s.SilverMedal.activeSelf || s.BrawnsMedal.activeSelf);
        Assert.Equal("4", s.Plane1KillCount.text);
        Assert.Equal("2", s.Plane5KillCount.text);
        Assert.Equal(0, Constants.totalEnemies);
        // At 0.4 s only the first destroy text is shown; by 0.9 s the second one is shown as well.
        StandIn.Run(0.4f);
        Assert.True(s.DestroyText[0].activeSelf);
        Assert.False(s.DestroyText[1].activeSelf);
        StandIn.Run(0.5f);
        Assert.True(s.DestroyText[1].activeSelf);

        // OnNext raises OnContinuePressed once, sets the current scene back to GAMEPLAY and hides
        // the screen.
        s.OnNext();
        Assert.Equal(1, continued);
        Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
        Assert.False(s.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(3, 30f, Constants.Medals.GOLD)]     // 3 x 20 s: gold up to ceil(30)
    [InlineData(3, 31f, Constants.Medals.SILVER)]
    [InlineData(3, 48f, Constants.Medals.SILVER)]   // silver up to ceil(48)
    [InlineData(3, 49f, Constants.Medals.BRONZE)]
    [InlineData(1, 11f, Constants.Medals.SILVER)]   // 20 s: gold up to 10, silver up to 16
    public void MedalComesFromTheLevelTimeAgainstTimePerKill(int enemies, float seconds, Constants.Medals medal)
    {
        Constants.totalEnemies = enemies;
        // calculateMedals is private, so it is invoked through reflection on a fresh component,
        // with the level time in seconds as its only argument.
        var calc = typeof(LevelCompleteFailScript).GetMethod("calculateMedals", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(medal, calc.Invoke(Make<LevelCompleteFailScript>(), new object[] { seconds }));
    }

    [Fact]
    public void FailedLevelShowsRetryAndRetryOrHomeLoadThroughTheLoadingScene()
    {
        var s = CompleteFail();
        // A game-over flag selects the fail layout: fail text and retry shown, win text, continue
        // button and medals hidden.
        Constants.isGameOver = true;
        s.gameObject.SetActive(true);
        Assert.True(s.FailText.activeSelf);
        Assert.False(s.WinText.activeSelf);
        Assert.True(s.btnRetry.activeSelf);
        Assert.False(s.btnContinue.activeSelf);
        Assert.False(s.MedalsRoot.activeSelf);

        // The game is paused first, so the asserts show that retry sets the time scale back to 1.
        Methods.pauseGame();
        // Retry goes through LoadingScene with the gameplay scene as its target and clears
        // isGameOver.
        s.OnRetry();
        StandIn.Frame();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(Constants.SceneName.Gameplay, SwitchScreenScript.Target);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Constants.isGameOver);

        // Home also goes through SwitchScreenScript, with "Menu" as its target, and records MENU
        // as the current scene.
        s.OnHome();
        Assert.Equal("Menu", SwitchScreenScript.Target);
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
    }

    [Fact]
    public void RateUsShowsEveryThirdResultUntilRatedAndLevelSelectionSwapsPanels()
    {
        var s = CompleteFail();
        // Each enable of the screen counts as one result shown; rate-us stays hidden for the first
        // two and appears on the third.
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(s.rateUs.gameObject.activeSelf);
            s.gameObject.SetActive(true);
            s.gameObject.SetActive(false);
        }
        Assert.True(s.rateUs.gameObject.activeSelf);

        s.rateUs.gameObject.SetActive(false);
        // Once HasRatedUs is set, three more results do not bring rate-us back.
        PreferenceManager.HasRatedUs = true;
        for (int i = 0; i < 3; i++) { s.gameObject.SetActive(true); s.gameObject.SetActive(false); }
        Assert.False(s.rateUs.gameObject.activeSelf);

        // Level selection swaps OtherRoot for LevelSelectionPanel and clears LevelSwitchFromMenu.
        s.OtherRoot.SetActive(true);
        Constants.LevelSwitchFromMenu = true;
        s.onLevelSelection();
        Assert.True(s.LevelSelectionPanel.activeSelf);
        Assert.False(s.OtherRoot.activeSelf);
        Assert.False(Constants.LevelSwitchFromMenu);
    }

    static LevelWinFail WinFail()
    {
        var s = Screen<LevelWinFail>("LevelWinFail");
        s.gameObject.AddComponent<AudioSource>();
        // The toast is an asset, so the screen spawns a copy of it later; the copy's name starts
        // with "Toast".
        s.toast = StandIn.MakeAsset(new GameObject("Toast"));
        return s;
    }

    [Fact]
    public void SurvivalEndShowsKillsPaysCashSubmitsTheBestAndShowsTheToast()
    {
        Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
        Constants.isGameOver = true;
        // The last run of 12 beats the best of 8, so the best shown and submitted becomes 12; cash
        // 100 plus 30 collected gives 130.
        PreferenceManager.setSurvLast(12);
        PreferenceManager.setSurvivalMax(8);
        PreferenceManager.setPlayerCash(100);
        Constants.cashcollected = 30;
        // Signing in to the local social platform first lets the new best go straight to the
        // survival board.
        Social.localUser.Authenticate(null);
        var s = WinFail();
        s.HudItems.SetActive(true);

        s.gameObject.SetActive(true);
        Assert.False(s.HudItems.activeSelf);
        Assert.True(s.survivalTitle.activeSelf);
        Assert.Equal("12", s.surenmkilled.text);
        Assert.Equal("12", s.surMaxKilled.text);
        Assert.Equal("30", s.cashcollected.text);
        Assert.Equal(130, PreferenceManager.getPlayerCash());
        Assert.Equal(2, PreferenceManager.getHuntsNumber());   // counts from 1
        Assert.Equal(new long[] { 12 }, ((UnityEngine.SocialPlatforms.Local)Social.Active).ScoresOf(PlayServicesManager.LEADERBOARD_ID_SURVIVAL_KILLS));

        // By 2.1 s exactly one toast has been spawned.
        StandIn.Run(2.1f);
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith("Toast"));
    }

    [Fact]
    public void EscapeFailCountsTheReviveDownOnlyWithAnAdLoaded()
    {
        // Escape mode with game over but no interstitial loaded: the screen hides the revive
        // button and shows the lose title.
        Constants.isGameOver = true;
        var noAd = WinFail();
        noAd.ReviveButton.SetActive(true);
        noAd.gameObject.SetActive(true);
        Assert.False(noAd.ReviveButton.activeSelf);
        Assert.True(noAd.LoseTitle.activeSelf);
        Assert.False(noAd.WinTitle.activeSelf);

        // With an interstitial loaded, the revive button stays, and its countdown starts at "4"
        // when the screen is enabled.
        MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADED;
        var s = WinFail();
        s.ReviveButton.SetActive(true);
        s.gameObject.SetActive(true);
        Assert.Equal("4", s.ReviveTime.text);
        StandIn.Run(5.6f, 0.05f);   // Start sets 5 again after the first step, so "4" shows twice
        // The countdown reaches "0" with the button still shown, and the button hides within the
        // next second.
        Assert.Equal("0", s.ReviveTime.text);
        Assert.True(s.ReviveButton.activeSelf);
        StandIn.Run(1f, 0.05f);
        Assert.False(s.ReviveButton.activeSelf);
    }

    [Fact]
    public void WonEarlyLevelHidesMenuUntilSuperMoveTutorialAndClearsHurdleFires()
    {
        // On level 3, without the super-move tutorial done, a won level hides the menu button.
        Constants.Selected_Level = 3;
        var fire = Obj("fire");
        fire.tag = "HurdleFire";
        var s = WinFail();
        s.MenuButton.SetActive(true);
        s.gameObject.SetActive(true);
        StandIn.Frame();
        Assert.True(s.WinTitle.activeSelf);
        Assert.False(s.MenuButton.activeSelf);
        // The hurdle fire has been destroyed; Unity's overloaded equality makes a destroyed object
        // compare equal to null.
        Assert.True(fire == null);

        // Once the super-move tutorial is marked done, the menu button stays shown on a won level.
        PreferenceManager.setSuperMoveTutorial();
        var after = WinFail();
        after.MenuButton.SetActive(true);
        after.gameObject.SetActive(true);
        Assert.True(after.MenuButton.activeSelf);
    }
}

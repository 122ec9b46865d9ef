// Gameplay HUD: HudScript's mission flow, timer, pickups, pause, scene buttons, level end; RateUsScript;
// TrySelection.
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Builds the level 6 escape scene with one enemy and a clock of duration seconds. It returns
    /// before continue is pressed, so tests start from the waiting state.
    /// </summary>
    static GameplayScene Scene(int duration = 90)
    {
        Constants.Selected_Level = 6;
        GameplayScene.Def("LevelDetails_StickMan/Lvl6", true, 5f).levelDuration = duration;
        var scene = new GameplayScene();
        StandIn.Run(0.1f);
        return scene;
    }
    static HudScript Play() { return Scene().hud; }

    /// <summary>
    /// Matches by substring, so "Mission6:Fail" finds any event id that contains it.
    /// </summary>
    static bool Logged(string id) { return GA_Wrapper.Events.Any(e => e.EventId.Contains(id)); }

    /// <summary>
    /// Saves the energy value and lets a new EnergyManager run one frame with it, before a next or
    /// retry press checks energy.
    /// </summary>
    static void Energy(float value)
    {
        PreferenceManager.setEnergyValue(value);
        new GameObject("Energy").AddComponent<EnergyManager>();
        StandIn.Frame();
    }

    [Fact]
    public void ContinueStartsTimerAndEnemiesAndRunningOutOfTimeEndsTheGame()
    {
        var s = Scene(5);
        var hud = s.hud;
        // Before continue, the HUD items are hidden and the enemy AI is off.
        Assert.False(hud.hudItems.activeSelf);
        Assert.False(s.Enemies[0].GetComponent<AIController>().isEnabled);

        hud.onMissionContinuePressed();
        Assert.True(hud.hudItems.activeSelf && s.Enemies[0].GetComponent<AIController>().isEnabled);
        StandIn.Frame();
        // The clock shows its full 5 s as 00:05.
        Assert.Equal("00:05", hud.timerText.text);
        StandIn.Run(2.1f, 0.05f);
        // 2.1 s into a 5 s clock the text reads 00:03. The timer sprite's clip width is the share
        // of time left, about 3/5 = 0.6.
        Assert.Equal("00:03", hud.timerText.text);
        Assert.InRange(hud.TimerSprite.ClipRect.width, 0.55f, 0.65f);
        Assert.False(hud.levelFailComplete.activeSelf);

        // Another 4.5 s runs past the clock's end. The level fails, the result screen replaces the
        // HUD, the enemy is held by hudOverride, the player loses control and the failure is
        // logged for mission 6.
        StandIn.Run(4.5f, 0.05f);
        Assert.True(hud.getLevelOver() && hud.levelFailComplete.activeSelf && !hud.hudItems.activeSelf);
        Assert.True(s.Enemies[0].GetComponent<AIController>().hudOverride);
        Assert.False(s.player.GetComponent<Controller3DExample>().enabled);
        Assert.True(Logged("Mission6:Fail"));
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void APickupPaysOnceWhenThePlayerWalksIntoIt()
    {
        var s = Scene();
        s.hud.onMissionContinuePressed();
        var pickup = new GameObject("Pickup");
        // A trigger sphere carrying a 40 cash bonus, placed far away so it pays nothing at first.
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        var bonus = pickup.AddComponent<Bonus>();
        bonus.bonusType = Bonus.BonusType.CASH;
        bonus.value = 40;
        pickup.transform.position = new Vector3(100, 0, 0);   // out of reach
        StandIn.Run(0.2f);
        Assert.Equal("0", s.hud.txtCash.text);
        pickup.transform.position = s.player.transform.position;
        StandIn.Run(0.2f);
        // Walking into it adds 40 to both the HUD cash and cashcollected and sets gotGift. It also
        // destroys the pickup, so it cannot pay a second time.
        Assert.Equal("40", s.hud.txtCash.text);
        Assert.Equal(40, Constants.cashcollected);
        Assert.True(Constants.gotGift);
        Assert.True(pickup == null);
    }

    [Fact]
    public void HealthAndTimePickupsAddToTheirBars()
    {
        var s = Scene(10);
        s.hud.onMissionContinuePressed();
        StandIn.Frame();
        var hp = s.player.GetComponent<HealthController>();
        hp.health = 50;
        // 50 + 30 gives 80 health, and the bar shows the share lost, (100 - 80)/100 = 0.2.
        s.hud.onHealthPicked(30);
        Assert.Equal(80f, hp.health);
        Assert.Equal(0.2f, s.hud.healthBar.Value, 3);
        hp.health = 0;
        s.hud.onHealthPicked(30);   // the dead are not healed
        Assert.Equal(0f, hp.health);

        // Adds 20 s to the 10 s clock. After about 1.1 s, 30 - 1.1 = 28.9 shows as 00:29.
        s.hud.onTimePicked(20);
        StandIn.Run(1.1f, 0.05f);
        Assert.Equal("00:29", s.hud.timerText.text);
    }

    [Fact]
    public void PauseStopsScaledTimeOnlyAfterTheMissionStartedAndResumeRestartsIt()
    {
        var s = Scene();
        // Pressed before continue, pause leaves the time scale at 1.
        s.hud.OnPausePressed();
        StandIn.Run(1f);
        Assert.Equal(1f, Time.timeScale);

        s.hud.onMissionContinuePressed();
        // After continue, pause sets the flag and hides the HUD at once, and stops scaled time
        // within 1 s. The timer text then stays frozen.
        s.hud.OnPausePressed();
        Assert.True(Constants.IsGamePause);
        Assert.False(s.hud.hudItems.activeSelf);
        StandIn.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        string frozen = s.hud.timerText.text;
        StandIn.Run(2f);
        Assert.Equal(frozen, s.hud.timerText.text);

        // Resume restores the time scale and clears the flag at once. The HUD returns within 1 s
        // and the clock moves again.
        s.hud.OnResumePressed();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Constants.IsGamePause);
        StandIn.Run(1f);
        Assert.True(s.hud.hudItems.activeSelf);
        Assert.NotEqual(frozen, s.hud.timerText.text);

        // A resume within 0.5 s of the pause cancels it, so scaled time never stops.
        s.hud.OnPausePressed();   // resumed before the pause takes hold
        StandIn.Run(0.5f);
        s.hud.OnResumePressed();
        StandIn.Run(1f);
        Assert.Equal(1f, Time.timeScale);

        // The back key's pause stops scaled time and hides the HUD at once, with no delay.
        s.hud.onBackPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(s.hud.hudItems.activeSelf);

        // A pause right after a resume keeps the HUD hidden. The resume's later return of the HUD
        // does not override it.
        s.hud.OnResumePressed();
        s.hud.OnPausePressed();   // paused again before the HUD came back
        StandIn.Run(1f);
        Assert.False(s.hud.hudItems.activeSelf);
    }

    [Fact]
    public void MenuNextAndRetryLoadTheirScenes()
    {
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        // Menu loads LoadingScene with Menu as the target and resets the mode from riot to escape.
        Play().OnMenuPressed();
        StandIn.Run(0.1f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("Menu", SwitchScreenScript.Target);
        Assert.Equal(Constants.GAME_MODE.ESCAPE, Constants.SelectedGameMode);

        // Reset clears the previous part's state before the next scene is built.
        StandIn.Reset();
        SwitchScreenScript.Target = Constants.SceneName.Gameplay;
        var hud = Play();
        Energy(1f);
        // Next moves level 6 to 7, loads the gameplay scene through LoadingScene and takes 0.1
        // energy: 1 - 0.1 = 0.9.
        hud.onNextPressed();
        StandIn.Run(0.1f);
        Assert.Equal(7, Constants.Selected_Level);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(Constants.SceneName.Gameplay, SwitchScreenScript.Target);
        Assert.Equal(0.9f, PreferenceManager.getEnergyValue(), 3);

        StandIn.Reset();
        hud = Play();
        Energy(1f);
        // Retry in riot mode with full energy loads hintMode.
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        hud.SendMessage("onRetryPressed");
        StandIn.Run(0.1f);
        Assert.Equal("hintMode", Application.loadedLevelName);

        StandIn.Reset();
        hud = Play();
        Energy(0.05f);   // not enough: back to the menu
        // 0.05 is less than the 0.1 that the next press took above, so retry sends the player to
        // the menu instead.
        hud.SendMessage("onRetryPressed");
        StandIn.Run(0.1f);
        Assert.Equal("Menu", SwitchScreenScript.Target);
    }

    [Fact]
    public void LevelCompleteSavesProgressStarsAndCashAndShowsTheResult()
    {
        PreferenceManager.setEscapeLevel(6);
        PreferenceManager.setPlayerCash(100);
        var s = Scene();
        s.hud.onMissionContinuePressed();
        s.hud.onCashPicked(30);
        // An uncollected drop worth 5 still counts when the level ends.
        var left = Object.Instantiate(s.cashBonus);   // a drop nobody picked up
        left.GetComponent<Bonus>().value = 5;

        // Completing the level saves escape level 7 and cash 100 + 30 picked + 5 left = 135. It
        // logs a success and a progression event and plays the win animation, without setting
        // isGameOver.
        s.hud.lvlComplete(false);
        Assert.Equal(7, PreferenceManager.getEscapeLevel());
        Assert.Equal(135, PreferenceManager.getPlayerCash());
        Assert.True(Logged("Mission6:Success"));
        Assert.Contains(GA_Wrapper.Events, e => e.Category == "progression" && e.EventId.Contains("MissionComplete"));
        Assert.False(Constants.isGameOver);
        Assert.True(s.hud.getLevelOver());
        Assert.True(s.hud.playerWin.isPlaying);

        // The result screen appears within 4 s, by which time the enemies are disabled.
        StandIn.Run(4f, 0.05f);
        Assert.Empty(StandIn.Errors);
        Assert.True(s.hud.levelFailComplete.activeSelf);
        Assert.False(s.Enemies.Any());   // all disabled after 2 s

        // Replaying an earlier level does not move progress on.
        StandIn.Reset();
        // Saved progress at 9 is ahead of level 6, so completing level 6 leaves it at 9.
        PreferenceManager.setEscapeLevel(9);
        Play().lvlComplete(false);
        Assert.Equal(9, PreferenceManager.getEscapeLevel());
    }

    [Fact]
    public void LevelUpOffersRateUsUntilRatedAndRateUsButtonsCloseIt()
    {
        PreferenceManager.setEscapeLevel(12);   // player level above 3
        var s = Scene();
        // Setting level 1, below the saved XP level, makes this completion a level-up. The
        // level-up sets level to the XP level and shows it.
        Constants.level = 1;
        // RateUsScript gets its own panel reference, which it slides into view.
        var rate = s.hud.RateUs.gameObject.AddComponent<RateUsScript>();
        rate.self = s.hud.RateUs;
        s.hud.lvlComplete(false);
        StandIn.Run(4.5f, 0.05f);
        // The prompt has slid to the origin 4.5 s after the completion.
        Assert.Equal(Vector3.zero, s.hud.RateUs.transform.localPosition);
        Assert.Equal(PreferenceManager.getXP_LEVEL(), Constants.level);
        Assert.Equal(Constants.level.ToString(), s.hud.levelUpScreenVal.text);

        // Maybe shows the result screen without marking the game as rated. Yes opens the rating
        // link and marks it rated.
        rate.OnMayBe();
        Assert.True(s.hud.levelFailComplete.activeSelf);
        Assert.False(PreferenceManager.HasRatedUs);
        rate.OnYes();
        Assert.Equal(Constants.APP_RATING_LINK_URL, Application.lastOpenedURL);
        Assert.True(PreferenceManager.HasRatedUs);

        // Once rated, the next level-up shows no prompt.
        StandIn.Reset();
        PreferenceManager.setEscapeLevel(12);
        // With HasRatedUs set, the prompt stays away from the origin.
        PreferenceManager.HasRatedUs = true;
        s = Scene();
        Constants.level = 1;
        s.hud.lvlComplete(false);
        StandIn.Run(4.5f, 0.05f);
        Assert.NotEqual(Vector3.zero, s.hud.RateUs.transform.localPosition);
    }

    [Fact]
    public void ReviveRestoresThePlayerAndRestartsTheTimer()
    {
        var s = Scene(3);
        s.hud.onMissionContinuePressed();
        // 500 damage kills the player, and the 3 s clock then runs out as well.
        s.player.GetComponent<HealthController>().getHitWithDamage(500, 0, true);
        StandIn.Run(5f, 0.05f);   // past the clock's end: the game is over once
        // Two Mission6:Fail events are logged across the death and the clock's end.
        Assert.Equal(2, GA_Wrapper.Events.Count(e => e.EventId.Contains("Mission6:Fail")));
        Assert.True(s.player.GetComponent<Controller3DExample>().isDead);
        Assert.True(s.hud.levelFailComplete.activeSelf);

        // Revive brings health back to 100 and returns control and the CharacterController. It
        // also turns root motion off, frees the enemies and hides the result screen.
        s.hud.SendMessage("OnRevivePressed");
        Assert.Equal(100f, s.player.GetComponent<HealthController>().health);
        Assert.False(s.player.GetComponent<Controller3DExample>().isDead);
        Assert.True(s.player.GetComponent<Controller3DExample>().enabled);
        Assert.True(s.player.GetComponent<CharacterController>().enabled);
        Assert.False(s.player.GetComponent<Animator>().applyRootMotion);
        Assert.False(s.Enemies[0].GetComponent<AIController>().hudOverride);
        Assert.False(s.hud.levelFailComplete.activeSelf);
        StandIn.Run(3.1f, 0.05f);
        // The clock restarts far past the 3 s level length: 3.1 s after revive it reads 04:58.
        Assert.Equal("04:58", s.hud.timerText.text);
    }

    [Fact]
    public void TrySelectionTabsHighlightTheirButtonAndWeapon()
    {
        // Seven tab buttons, four weapons and three icons. The indexes used in the assertions
        // follow this order.
        var tabs = Make<TrySelection>();
        tabs.Buttons = Enumerable.Range(0, 7).Select(i => new GameObject("B" + i)).ToArray();
        tabs.Weapons = Enumerable.Range(0, 4).Select(i => new GameObject("W" + i)).ToArray();
        tabs.Weaponicons = Enumerable.Range(0, 3).Select(i => new GameObject("I" + i)).ToArray();
        tabs.Pointer = new GameObject("Pointer");
        tabs.player = Make<StickManEscape>();
        tabs.player.EquipedText = new GameObject("Equiped").AddComponent<TextMesh>();
        // After 1.1 s only the first tab is lit and the pointer sits at x = 168.
        StandIn.Run(1.1f);
        Assert.Equal(new[] { true, false, false, false, false, false, false }, tabs.Buttons.Select(b => b.activeSelf));
        Assert.Equal(168f, tabs.Pointer.transform.localPosition.x, 2);

        // The rod tab lights button 4, weapon 2 and icon 2, and clears the first tab.
        tabs.OnRodSelection();
        Assert.True(tabs.Buttons[4].activeSelf && tabs.Weapons[2].activeSelf && tabs.Weaponicons[2].activeSelf);
        Assert.False(tabs.Buttons[0].activeSelf);
        // The file tab shows weapon 1, hides the rod and sets the cutter hint text.
        tabs.OnFileSelection();
        Assert.True(tabs.Weapons[1].activeSelf);
        Assert.False(tabs.Weapons[2].activeSelf);
        Assert.Equal("You can cut the fence \n with the cutter", tabs.player.EquipedText.text);
        tabs.OnAttackSelection();
        Assert.True(tabs.Weapons[2].activeSelf);   // the rod, once picked, comes back with the attack tab
        // The key tab equips the key. Push is sent by name, the way a UI button message arrives.
        tabs.OnKeySelection();
        Assert.True(Constants.KeyEquipped);
        tabs.SendMessage("OnPushSelection");
        Assert.False(Constants.KeyEquipped);   // another tab puts the key away
        // After push, only button 2 stays lit.
        Assert.Equal(new[] { false, false, true, false, false, false, false }, tabs.Buttons.Select(b => b.activeSelf));
    }
}

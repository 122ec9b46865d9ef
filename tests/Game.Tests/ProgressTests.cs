// Progress and settings: PreferenceManager's saved progress, Constants' shared rules and helpers,
// Methods (pause, sound, shuffles, random, sums) and GameMethods.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    /// <summary>
    /// Every kind of saved progress is written in one session, then the game quits and PlayerPrefs
    /// is reloaded, so each assert below reads only what reached storage and nothing still held in
    /// memory.
    /// </summary>
    [Fact]
    public void ProgressSavedInOneSessionIsReadBackInTheNext()
    {
        PreferenceManager.setEscapeLevel(12);
        PreferenceManager.setRiotLevel(4);
        // Adding 20 coins yet expecting 25 below means a fresh player must already hold 5 coins,
        // while cash starts at 0: 900 - 150 gives the 750 that is read back.
        PreferenceManager.incrementPlayerCoins(20);
        PreferenceManager.incrementPlayerCash(900);
        PreferenceManager.decrementPlayerCash(150);
        // The star value stored for level 12, slot 2 reads back as 1, and slot 1 of the same level
        // stays 0, so each slot is kept apart.
        PreferenceManager.setLevelStars(12, 2);
        PreferenceManager.setitemBought(3);
        PreferenceManager.setItemEquipped(3);
        // A damage upgrade adds to the table minimum, so gun 1 reads GunMinDamage[1] + 10 rather
        // than 10.
        PreferenceManager.upgradeAirGunDamage(1, 10f);
        PreferenceManager.setSoundStatus(false);
        PreferenceManager.setMovementtutorial();
        PreferenceManager.AdsRemoved = true;
        // The close time is stamped with the current clock; the assert below allows up to 2
        // seconds for the reload in between.
        PreferenceManager.setGameCloseTime();

        // Quitting runs before the reload, so whatever the game does on quit happens before
        // PlayerPrefs is read again.
        StandIn.Quit();
        StandIn.ReloadPlayerPrefs();

        Assert.Equal((12, 4, 25, 750), (PreferenceManager.getEscapeLevel(), PreferenceManager.getRiotLevel(), PreferenceManager.getPlayerCoins(), PreferenceManager.getPlayerCash()));
        Assert.Equal((1, 0), (PreferenceManager.getLevelStars(12, 2), PreferenceManager.getLevelStars(12, 1)));
        Assert.True(PreferenceManager.getitemBought(3) && !PreferenceManager.getitemBought(2));
        Assert.Equal(3, PreferenceManager.getItemEquipped());
        Assert.Equal(STATCONSTANTS.GunMinDamage[1] + 10f, PreferenceManager.getAirGunDamage(1));
        Assert.False(PreferenceManager.getSoundStatus());
        Assert.Equal(1, PreferenceManager.getMovementtutorial());
        Assert.True(PreferenceManager.AdsRemoved);
        Assert.InRange((System.DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds, 0, 2);
        // Escape level 12 carries 2380 XP: player level 4 (2380 of 2720).
        int xp = 0, limit = 0;
        // This overload returns the player level and fills the current XP and the limit of that
        // level through the two ref arguments.
        Assert.Equal(4, PreferenceManager.getXP_LEVEL(ref xp, ref limit));
        Assert.Equal((2380, 2720), (xp, limit));
    }

    [Fact]
    public void EscapeLevelsStopAt31AndRiotLevelsAt8()
    {
        // Both values are first set to the caps, then set past them; the reads stay at 31 and 8
        // because the larger values are not accepted.
        PreferenceManager.setEscapeLevel(31);
        PreferenceManager.setRiotLevel(8);
        Assert.Equal((31, 8), (PreferenceManager.getEscapeLevel(), PreferenceManager.getRiotLevel()));
        PreferenceManager.setEscapeLevel(40);
        PreferenceManager.setRiotLevel(9);
        Assert.Equal((31, 8), (PreferenceManager.getEscapeLevel(), PreferenceManager.getRiotLevel()));
        // The last escape level carries 16080 XP: player level 13.
        Assert.Equal(16080, PreferenceManager.getXP());
        // The overload without ref arguments gives the same level without reporting XP or the
        // limit.
        Assert.Equal(13, PreferenceManager.getXP_LEVEL());
    }

    /// <summary>
    /// Escape level 4 gives 380 XP and player level 1; level 5 gives 560 XP, which equals the first
    /// limit, so reaching the limit is enough to rise and exceeding it is not required.
    /// </summary>
    [Fact]
    public void PlayerLevelRisesWhenXpReachesTheLevelsLimit()
    {
        PreferenceManager.setEscapeLevel(4);   // 380 XP
        Assert.Equal(1, PreferenceManager.getXP_LEVEL());
        PreferenceManager.setEscapeLevel(5);   // 560 XP, exactly the first limit
        Assert.Equal(2, PreferenceManager.getXP_LEVEL());
    }

    [Fact]
    public void GunUpgradesAreClampedByTheStatTables()
    {
        // Adding 1000 to each stat overshoots every maximum, so each read below is expected to
        // equal its table's upper bound.
        PreferenceManager.upgradeAirGunDamage(0, 1000f);
        PreferenceManager.upgradeAirGunCapacity(0, 1000f);
        PreferenceManager.upgradeAirGunStability(0, 1000f);
        Assert.Equal(STATCONSTANTS.GunMaxDamage[0], PreferenceManager.getAirGunDamage(0));
        // Capacity is clamped by GunMaxEngine and stability by GunMaxArmor, so each stat takes its
        // bound from a table with a different name.
        Assert.Equal(STATCONSTANTS.GunMaxEngine[0], PreferenceManager.getAirGunCapacity(0));
        Assert.Equal(STATCONSTANTS.GunMaxArmor[0], PreferenceManager.getAirGunStability(0));

        // Zoom starts at the barrel maximum and upgrades downwards to the minimum.
        Assert.Equal(STATCONSTANTS.GunMaxBarrel[2], PreferenceManager.getAirGunZoom(2));
        // Zoom runs the other way: an upgrade of 0.1 lowers it from GunMaxBarrel[2], and the float
        // compare below allows 4 decimal places.
        PreferenceManager.upgradeAirGunZoom(2, 0.1f);
        Assert.Equal(STATCONSTANTS.GunMaxBarrel[2] - 0.1f, PreferenceManager.getAirGunZoom(2), 4);
        // Lowering by 100 would go far below the minimum, so the value stops at GunMinBarrel[2].
        PreferenceManager.upgradeAirGunZoom(2, 100f);
        Assert.Equal(STATCONSTANTS.GunMinBarrel[2], PreferenceManager.getAirGunZoom(2));

        // Levels start at 1 and stop growing once they reach 10.
        PreferenceManager.setAirGunDamageLevel(0, 9);
        // Starting from 9, the first upgrade reaches 10 and the second leaves it at 10; the
        // untouched zoom level of gun 0 reads 1, its starting level.
        PreferenceManager.upgradeAirGunDamageLevel(0, 1);
        PreferenceManager.upgradeAirGunDamageLevel(0, 1);
        Assert.Equal((10, 1), (PreferenceManager.getAirGunDamageLevel(0), PreferenceManager.getAirGunZoomLevel(0)));

        // upgradeGrenadeGunRate is an instance method, so an instance is made just to call it;
        // adding 5 gives 15, so the rate started at 10, and the first air-gun rate stays at its
        // base constant.
        new PreferenceManager().upgradeGrenadeGunRate(5);
        Assert.Equal((15, PreferenceManager.BASE_AIR_GUN_RATE_1), (PreferenceManager.getGrenadeGunRate(), PreferenceManager.getAirGunRate1()));
    }

    [Fact]
    public void LeaderboardIsOfferedOnTheFirstFiveAsksOnly()
    {
        // The ask count carries over from call to call: of seven calls in a row, the first five
        // return true and the rest return false.
        var answers = Enumerable.Range(0, 7).Select(_ => PreferenceManager.ShouldShowLeaderboard()).ToArray();
        Assert.Equal(new[] { true, true, true, true, true, false, false }, answers);
    }

    [Fact]
    public void KillPointsAndCashWeighEachEnemyKindAndResetClearsThem()
    {
        // Three soldiers and one tank are expected to give 23 kill points and 395 cash, each enemy
        // kind adding its own weight.
        Constants.kill_count_soldier = 3;
        Constants.kill_count_tank = 1;
        Assert.Equal(23, Constants.getLevelKP());
        Assert.Equal(395, Constants.getLevelCash());
        // These values are set only so that reset can be shown clearing them as well.
        Constants.kill_count_copter = 2;
        Constants.currentCash = 40;
        Constants.isGameOver = true;

        // reset zeroes the kill counters and currentCash and clears isGameOver, so the level's
        // kill points read 0 afterwards.
        Constants.reset();

        Assert.Equal((0, 0, 0), (Constants.kill_count_soldier, Constants.kill_count_copter, Constants.kill_count_tank));
        Assert.Equal((0, false), (Constants.currentCash, Constants.isGameOver));
        Assert.Equal(0, Constants.getLevelKP());
        // calculateLevelKillPoints is expected to give 30 for 3 and 10.
        Assert.Equal(30, GameMethods.calculateLevelKillPoints(3, 10));
    }

    [Fact]
    public void ResolveTextSizeWrapsAtWordsWithinTheLineLength()
    {
        // With a line length of 5, words are moved to a new line rather than cut; empty input
        // comes back unchanged, and a word longer than the limit is kept whole on a line of its
        // own.
        Assert.Equal("ab\ncd ef", Constants.ResolveTextSize("ab cd ef", 5));
        Assert.Equal("", Constants.ResolveTextSize("", 5));
        Assert.Equal("ab\nlongword\ncd", Constants.ResolveTextSize("ab longword cd", 5));
    }

    [Fact]
    public void AnimateTextCountsToTheTargetOverTheTime()
    {
        // The plain MonoBehaviour only hosts the counting coroutine; halfway through the 1 s
        // count, at 0.5 s, the text shows a value between 40 and 50.
        var host = Make<MonoBehaviour>();
        var text = Make<TextMesh>();
        Constants.AnimateText(host, text, 0, 100, 1f);
        StandIn.Run(0.5f, 0.05f);
        Assert.InRange(int.Parse(text.text), 40, 50);
        // After 1.1 s in total the text shows exactly the target, so the count ends on 100 and
        // does not overshoot it.
        StandIn.Run(0.6f, 0.05f);
        Assert.Equal("100", text.text);

        // Methods.AnimateText counts downwards too, from 100 to 20 in 0.5 s, and ends exactly on
        // 20.
        Methods.AnimateText(host, text, 100, 20, 0.5f);
        StandIn.Run(0.7f, 0.05f);
        Assert.Equal("20", text.text);
    }

    [Fact]
    public void HudAndStoreAreFoundByTagAndMissingOnesThrow()
    {
        // With nothing tagged as the store, getStore throws instead of returning null, so callers
        // need a store in the scene.
        Assert.Throws<System.NullReferenceException>(() => Constants.getStore());
        var store = Make<NewStoreScript>("Store", Constants.T_STORE);
        var hud = new GameObject("Hud") { tag = Constants.T_HUD };
        Assert.Same(store, Constants.getStore());
        // getHud finds the object by its tag but returns null when that object has no HudScript on
        // it.
        Assert.Null(Constants.getHud());   // tagged, but without a HudScript
    }

    [Fact]
    public void PauseAndResumeDriveTimeScaleOnce()
    {
        // pauseGame returns true on each call and sets the time scale to 0; resumeGame returns
        // false and sets it back to 1, so each return value gives the paused state after the call.
        Assert.True(Methods.pauseGame());
        Assert.True(Methods.pauseGame());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Methods.isPaused());
        Assert.False(Methods.resumeGame());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Methods.isPaused());
    }

    [Fact]
    public void SoundPlaysOnlyWhenSwitchedOnAndNotAlreadyPlaying()
    {
        var sound = Make<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("Sounds/Click");
        PreferenceManager.setSoundStatus(false);
        // With sound switched off the clip does not start; passing null is accepted without
        // throwing.
        Methods.playSound(sound);
        Assert.False(sound.isPlaying);
        Methods.playSound(null);

        PreferenceManager.setSoundStatus(true);
        Methods.playSound(sound);
        Assert.True(sound.isPlaying);

        var music = Make<AudioSource>();
        music.clip = sound.clip;
        // Music is gated by the static isMusicEnabled flag, not by the saved sound status used for
        // sounds.
        Methods.isMusicEnabled = false;
        Methods.playMusic(music);
        Assert.False(music.isPlaying);
        Methods.isMusicEnabled = true;
        Methods.playMusic(music);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void ShufflesKeepEveryElementAndHelpersCompute()
    {
        var numbers = Enumerable.Range(0, 20).ToArray();
        // Shuffle works in place on arrays and lists alike; sorting the result, or comparing sets,
        // checks that no element was lost or repeated.
        Methods.Shuffle(numbers);
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
        var objects = Enumerable.Range(0, 6).Select(i => new GameObject("o" + i)).ToList();
        var shuffled = objects.ToList();
        Methods.Shuffle(shuffled);
        Assert.Equal(objects.ToHashSet(), shuffled.ToHashSet());

        // The upper bound is exclusive, so 500 and 700 give values from 500 to 699, and equal
        // bounds return that one value.
        Assert.All(Enumerable.Range(0, 200).Select(_ => Methods.getRandomNumber(500, 700)), n => Assert.InRange(n, 500, 699));
        Assert.Equal(5, Methods.getRandomNumber(5, 5));
        Assert.Equal(10, Methods.calculateSum(new[] { 1, 2, 3, 4 }));
        Assert.Equal(new[] { "a", "b", "c", "ac", "bc", "ab", "abc" }, Methods.generateSubset("abc"));
        Assert.Equal(0.8f, Methods.getPercentage(0, 10, 2), 4);
        Assert.Equal(100f, Methods.getIncrementValue(1, 100, 2, 2), 3);  // rises from min to max in step steps
        var data = new LevelData();
        // The level file is looked up at "GWLevelFiles/EP" + episode + "LVL" + level, so episode
        // 1, level 2 gives GWLevelFiles/EP1LVL2.
        StandIn.RegisterResource("GWLevelFiles/EP1LVL2", data);
        Assert.Same(data, Methods.loadAndGetLevelData(1, 2));
        // The angle from the origin to (1, 1) is expected as π/4 radians, checked to 4 decimal
        // places.
        Assert.Equal(Mathf.PI / 4, Constants.getAngle(new Vector2(1, 1), Vector2.zero), 4);
        Assert.Equal("Escape:", Constants.Return_Game_Mode());
        // With the default mode the label is "Escape:"; choosing CHASECAST switches it to
        // "Survival:".
        Constants.SelectedGameMode = Constants.GAME_MODE.CHASECAST;
        Assert.Equal("Survival:", Constants.Return_Game_Mode());
    }
}

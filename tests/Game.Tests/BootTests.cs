// Boot: GameState as the boot scene holds it, and its back-key routing.
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootReportsOpenActivatesPlayGamesAndLoadsMenuKeepingItself()
    {
        var state = Make<GameState>();
        StandIn.Frame(0.05f);
        // A single 0.05 s frame leaves the loaded level name empty, so the menu load is expected
        // only once further frames have run.
        Assert.Equal("", Application.loadedLevelName);
        StandIn.Run(0.2f, 0.05f);

        Assert.Equal("Menu", Application.loadedLevelName);
        // The state made in the boot scene is expected to survive the change to Menu rather than
        // go with the boot scene, which is what the test name calls keeping itself.
        Assert.True(state != null);
        // After boot the test expects one application-open report, Play Games set as the active
        // social platform and the discounted weapon info already filled in.
        Assert.Equal(1, MoPubAndroid.applicationOpenReports);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Equal(3, Constants.discountedWeaponInfo.id);
    }

    [Fact]
    public void BackKeyInMenuStartViewQuitsUnlessDisabled()
    {
        Make<GameState>();
        StandIn.Run(0.2f);
        // The scene is set to MENU before the MainMenu is made, so the back key is routed as the
        // menu's start view.
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Make<MainMenu>();
        StandIn.Frame();

        // With the disable flag set, Escape must not quit; the flag is cleared before the next
        // press.
        Constants.isBackButtonDisabled = true;
        Key(KeyCode.Escape);
        Assert.False(Application.isQuitting);

        Constants.isBackButtonDisabled = false;
        Key(KeyCode.P);
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void BackKeyInGameplayAfterLevelOverGoesToMenu()
    {
        Make<GameState>();
        StandIn.Run(0.2f);
        var music = Make<AudioSource>("Music", "BackGroundMusic");
        var hud = Make<HudScript>("Hud", Constants.T_HUD);
        StandIn.Frame();
        // The level is marked over and the mode set to RIOT before the key press, so the
        // assertions show the key changing the mode to ESCAPE and setting the music volume.
        hud.setLevelOver();
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;

        Key(KeyCode.Escape);

        Assert.Equal(0.69f, music.volume);
        Assert.Equal(Constants.GAME_MODE.ESCAPE, Constants.SelectedGameMode);
    }

    // A level loaded through the loading scene: the HUD coming up puts the back key on pause/resume.
    [Fact]
    public void BackKeyPausesAndResumesALevelLoadedThroughTheLoadingScene()
    {
        Make<GameState>();
        StandIn.Run(0.2f);
        Constants.Selected_Level = 6;
        // Level 6 is defined from its details path, and the scene builder keeps the gameplay scene
        // object when the loading screen loads it, so the test can reach that scene's HUD.
        GameplayScene.Def("LevelDetails_StickMan/Lvl6", true, 5f);
        GameplayScene scene = null;
        StandIn.SceneBuilder = name => { if (name == Constants.SceneName.Gameplay) scene = new GameplayScene(); };
        Make<SwitchScreenScript>().loading = Make<TextMesh>();
        StandIn.Run(0.2f);
        // Pressing continue on the mission screen brings the HUD up; the first Escape is checked
        // after a further 1 s, and the second is expected to resume at once.
        scene.hud.onMissionContinuePressed();

        Key(KeyCode.Escape);
        StandIn.Run(1f);
        Assert.True(Methods.isPaused());
        Key(KeyCode.Escape);
        Assert.False(Methods.isPaused());
    }
}

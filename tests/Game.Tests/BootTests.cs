// J01 Boot: GameState as the boot scene holds it, and its back-key routing.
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
        Assert.Equal("", Application.loadedLevelName);
        StandIn.Run(0.2f, 0.05f);

        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(state != null);
        Assert.Equal(1, MoPubAndroid.applicationOpenReports);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Equal(3, Constants.discountedWeaponInfo.id);
    }

    [Fact]
    public void BackKeyInMenuStartViewQuitsUnlessDisabled()
    {
        Make<GameState>();
        StandIn.Run(0.2f);
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Make<MainMenu>();
        StandIn.Frame();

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
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        var music = Make<AudioSource>("Music", "BackGroundMusic");
        var hud = Make<HudScript>("Hud", Constants.T_HUD);
        StandIn.Frame();
        hud.setLevelOver();
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;

        Key(KeyCode.Escape);

        Assert.Equal(0.69f, music.volume);
        Assert.Equal(Constants.GAME_MODE.ESCAPE, Constants.SelectedGameMode);
    }
}

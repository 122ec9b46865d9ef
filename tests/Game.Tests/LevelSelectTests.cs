// Level select: the menu's level buttons (MenuScene), the in-game picker after a level, the unlock
// dialog and the episode lock.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Progress is written through PreferenceManager before each scene or picker is built and
/// activated, so the states the asserts check come from that stored progress.
/// </summary>
public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Reads a button's active, selected and locked children in that order, so a played level reads
    /// {true,false,false}, the current one {false,true,false} and a locked one {false,false,true}.
    /// </summary>
    static bool[] States(LevelButtonController b)
    {
        return new[] { b.activeState.activeSelf, b.SelectedState.activeSelf, b.lockedState.activeSelf };
    }

    /// <summary>
    /// Counts the button's visible stars. MenuScene.Build makes three per button, all hidden, so
    /// any visible star was turned on by the button itself.
    /// </summary>
    static int Stars(LevelButtonController b) { return Array.FindAll(b.Active_Stars, s => s.activeSelf).Length; }

    [Fact]
    public void ButtonsShowPlayedCurrentAndLockedLevelsAndAPressPlaysTheLevel()
    {
        // Escape level 3 is the current level: buttons 1 and 2 are expected to show as played,
        // button 3 as selected and button 4 onward as locked.
        PreferenceManager.setEscapeLevel(3);
        for (int id = 1; id <= 3; id++) PreferenceManager.setLevelStars(1, id);
        PreferenceManager.setLevelStars(2, 2);
        var s = MenuScene.Build();
        // Build has already run Awake and OnEnable; this frame lets Start run before the button
        // states are read.
        StandIn.Frame();
        var b = s.levels.levels;

        Assert.Equal(new[] { true, false, false }, States(b[0]));
        Assert.Equal(3, Stars(b[0]));
        Assert.Equal(1, Stars(b[1]));
        Assert.Equal(new[] { false, true, false }, States(b[2]));
        Assert.Equal(new[] { false, false, true }, States(b[3]));
        // The static MaxUnlockedLevel follows the escape level, which is 3 here.
        Assert.Equal(3, LevelButtonController.MaxUnlockedLevel);

        // SendMessage calls the handler by name, the way the UI does. Pressing the current level
        // stores it as Selected_Level.
        b[2].SendMessage("OnPlayPressed");
        Assert.Equal(3, Constants.Selected_Level);
        // Three seconds cover the transition: the scene loaded is LoadingScene, and
        // SwitchScreenScript.Target names the gameplay scene it leads to.
        StandIn.Run(3f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(Constants.SceneName.Gameplay, SwitchScreenScript.Target);
    }

    [Fact]
    public void RiotButtonsFollowTheRiotLevel()
    {
        // Riot progress 2 with only four buttons: button 2 should be active and button 3 locked.
        PreferenceManager.setRiotLevel(2);
        var s = MenuScene.Build(4);
        // Build marks every button as an escape level. This must change before the first frame so
        // the buttons start in riot mode.
        foreach (var b in s.levels.levels) b.isEscapeLevel = false;
        StandIn.Frame();
        var l = s.levels.levels;
        Assert.Equal(new[] { true, false, false }, States(l[1]));  // no selected state for riot
        Assert.Equal(new[] { false, false, true }, States(l[2]));
    }

    [Fact]
    public void EarlyPlayersSeeTheFirstTenButtonsRevealedOneByOne()
    {
        // No progress is stored, so the menu treats the player as new.
        var s = MenuScene.Build();
        // Every button is hidden first so the reveal can be observed. Button 16 is turned on to
        // check that it gets hidden.
        foreach (var b in s.levels.levels) b.gameObject.SetActive(false);
        s.levels.levels[15].gameObject.SetActive(true);
        // At 1.05 s the first button is on and the third is not. At one button every 0.2 s, the
        // third follows 0.4 s after the first, which the next 0.5 s covers.
        StandIn.Run(1.05f);
        Assert.True(s.levels.levels[0].gameObject.activeSelf);
        Assert.False(s.levels.levels[2].gameObject.activeSelf);
        StandIn.Run(0.5f);  // one every 0.2 s
        Assert.True(s.levels.levels[2].gameObject.activeSelf);
        // By 3.35 s in total the tenth button is shown, while button 16, outside the first ten,
        // has been turned off.
        StandIn.Run(1.8f);
        Assert.True(s.levels.levels[9].gameObject.activeSelf);
        Assert.False(s.levels.levels[15].gameObject.activeSelf);
        // The first chapter tab takes the "btn" sprite while the third keeps "button-up".
        Assert.Equal("btn", s.levels.chap1.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("button-up", s.levels.chap3.GetComponent<tk2dSprite>().spriteName);
    }

    /// <summary>
    /// Builds an inactive result screen and an inactive picker panel with ten level buttons, so
    /// every field is set before the components wake. Each button gets a collider, a sprite and a
    /// TextMesh child, which are the three things the asserts read.
    /// </summary>
    static LevelSelection Picker(out LevelCompleteFailScript result)
    {
        var root = new GameObject("result");
        root.SetActive(false);
        result = root.AddComponent<LevelCompleteFailScript>();
        result.medalParent = new GameObject("medal");
        result.OtherRoot = new GameObject("other");
        // OtherRoot starts hidden; continuing from the picker is expected to show it.
        result.OtherRoot.SetActive(false);
        var panel = new GameObject("picker");
        panel.SetActive(false);
        var picker = panel.AddComponent<LevelSelection>();
        picker.LevelScript = result;
        // The slide-in assert waits 0.4 s, longer than this 0.3 s tween.
        picker.tweenTime = 0.3f;
        picker.levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            var b = picker.levels[i] = new GameObject("L" + i);
            b.transform.SetParent(panel.transform);
            b.AddComponent<BoxCollider>();
            b.AddComponent<tk2dSprite>();
            new GameObject("t").AddComponent<TextMesh>().transform.SetParent(b.transform);
        }
        // The result screen reaches the picker through this reference when onLevelSelection is
        // called.
        result.LevelSelectionPanel = panel;
        return picker;
    }

    /// <summary>
    /// Sprite id of each of the ten buttons in order. In the asserts below, the levels before the
    /// current one read 2, the current one 0 and later ones 5.
    /// </summary>
    static int[] Sprites(LevelSelection p) { return Array.ConvertAll(p.levels, l => l.GetComponent<tk2dSprite>().spriteId); }

    [Fact]
    public void InGamePickerMarksPlayedCurrentAndLockedAndContinuesFromTheResultScreen()
    {
        // Level number 4 puts the current button at index 3.
        PreferenceManager.setLevelNumber(4);
        var picker = Picker(out var result);
        result.gameObject.SetActive(true);
        // The result screen is active when onLevelSelection is called, and the call is expected to
        // activate the picker and fill its buttons.
        result.onLevelSelection();
        Assert.True(picker.gameObject.activeSelf);
        Assert.Equal(new[] { 2, 2, 2, 0, 5, 5, 5, 5, 5, 5 }, Sprites(picker));
        Assert.Equal("4", picker.levels[3].GetComponentInChildren<TextMesh>().text);
        // Only the current level's button takes clicks; the locked one after it has its collider
        // off.
        Assert.True(picker.levels[3].GetComponent<Collider>().enabled);
        Assert.False(picker.levels[4].GetComponent<Collider>().enabled);
        StandIn.Run(0.4f);
        // Once the tween is over, the panel rests at y -270.
        Assert.Equal(-270f, picker.transform.localPosition.y, 1);

        // The event is static, so the handler is removed straight after the press to keep it from
        // counting in later tests.
        int continued = 0;
        Action onContinue = () => continued++;
        LevelCompleteFailScript.OnContinuePressed += onContinue;
        picker.onLevelButton();
        LevelCompleteFailScript.OnContinuePressed -= onContinue;
        Assert.Equal(1, continued);
        // Continuing hides the result screen and the picker and shows OtherRoot.
        Assert.False(result.gameObject.activeSelf);
        Assert.True(result.OtherRoot.activeSelf);
        Assert.False(picker.gameObject.activeSelf);
    }

    [Fact]
    public void InGamePickerAtLevelTenShowsTheNineBeforeAsPlayed()
    {
        PreferenceManager.setLevelNumber(14);  // capped at 10
        var picker = Picker(out _);
        // Activating the picker directly, without the result screen, still fills the buttons.
        picker.gameObject.SetActive(true);
        // With the level capped at 10, buttons 1 to 9 read as played and button 10 as current.
        Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 0 }, Sprites(picker));
        Assert.Equal("10", picker.levels[9].GetComponentInChildren<TextMesh>().text);

        Constants.LevelSwitchFromMenu = true;  // from the menu: straight to the level
        picker.onLevelButton();
        // One frame later the loading scene is up and Current_Scene records LOADING.
        StandIn.Frame();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(Constants.Android_Scene.LOADING, Constants.Current_Scene);
    }

    [Fact]
    public void UnlockDialogSlidesAwayAndEpisodeStaysLockedBelowItsLevel()
    {
        var unlock = Make<LevelUnlock>();
        unlock.unlockDialog = new GameObject("dialog");
        // Continue slides the dialog off to x -1000 within 0.3 s.
        unlock.onContinuedPressed();
        StandIn.Run(0.3f);
        Assert.Equal(-1000f, unlock.unlockDialog.transform.localPosition.x, 1);

        foreach (int unlockAt in new[] { 2, 1 })                            // a new player is at level 1
        {
            // Built inactive so unlockLevel, the text and the lock sprite are set before the
            // button wakes. The frame after activation lets it start.
            var go = new GameObject("episode");
            go.SetActive(false);
            go.AddComponent<BoxCollider>();
            var e = go.AddComponent<EpisodeButtonScript>();
            e.unlockLevel = unlockAt;
            e.text = new GameObject("t").AddComponent<TextMesh>();
            e.lockSprite = new GameObject("lock");
            e.lockSprite.SetActive(false);
            go.SetActive(true);
            StandIn.Frame();
            // With escape progress at 1, an episode unlocking at 2 stays locked: its collider is
            // off, its lock sprite is shown and it carries the "UNLOCK AT LEVEL 2" label. An
            // episode unlocking at 1 is open, with an empty label.
            bool locked = unlockAt == 2;
            Assert.Equal(!locked, go.GetComponent<BoxCollider>().enabled);
            Assert.Equal(locked, e.lockSprite.activeSelf);
            Assert.Equal(locked ? "UNLOCK AT LEVEL 2" : "", e.text.text);
        }
    }
}

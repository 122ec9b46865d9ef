// Main menu and game modes: the menu scene as it would hold MainMenu, its panels, top bar,
// level buttons and the energy manager; buttons pressed by the messages the UI sends.
using System;
using UnityEngine;
using Xunit;

// The menu scene's objects (shared by the menu, level select and energy tests).
public class MenuScene
{
    /// <summary>
    /// Parent of every object in the scene, so a single SetActive wakes them all together.
    /// </summary>
    public GameObject root;
    public MainMenu menu;
    public EnergyManager energy;
    public LevelButtonsInitializer levels;
    public TopBarManipulator topBar;
    public IAPScreenManager iap;
    public CameraFade fade;

    /// <summary>
    /// Where panels rest while hidden; it is index 1 of the positions of each panel Build makes.
    /// </summary>
    public static readonly Vector3 Off = new Vector3(0, 1000, 0);

    // A tweened panel (AnimateTweenUsingPositionArray) at its first place, moving between the given ones.
    public static AnimateTweenUsingPositionArray Panel(GameObject parent, string name, params Vector3[] places)
    {
        // With two or more places the panel starts at index 1, which is Off for Build's panels.
        // With a single place it starts at zero.
        var panel = Child<AnimateTweenUsingPositionArray>(parent, name);
        panel.positionTarget = places;
        panel.transform.localPosition = places.Length > 1 ? places[1] : Vector3.zero;
        return panel;
    }

    static T Child<T>(GameObject parent, string name) where T : Component { return Child(parent, name).AddComponent<T>(); }

    /// <summary>
    /// The new object is parented under parent, so it becomes active along with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // Built inactive, fields filled as the scene would, then activated (Awake/OnEnable; Start next frame).
    // Panels rest at Off (index 1) and show at zero (index 0).
    public static MenuScene Build(int buttons = 30)
    {
        // The root stays inactive until every field is filled, so no component wakes with an empty
        // reference.
        var s = new MenuScene();
        var r = s.root = new GameObject("MenuRoot");
        r.SetActive(false);
        Child<UpsightAdmanager>(r, "Upsight").tag = "UpsightManager";
        s.energy = Child<EnergyManager>(r, "EnergyManager");
        s.energy.maxEnergy = 10;  // as MainMenu reads it: full is 10 units, a level costs 1
        s.energy.energyPerLevel = 1;

        var m = s.menu = Child<MainMenu>(r, "MainMenu");
        // Also kept on the scene so tests can read the fade's target overlay colour.
        s.fade = m.fadeOverlay = Child<CameraFade>(r, "Fade");
        var top = m.TopBar = Child(r, "TopBar");
        top.AddComponent<MeshRenderer>();
        top.AddComponent<AnimatedMoveToPosition>();
        var t = s.topBar = top.AddComponent<TopBarManipulator>();
        t.Coin = Child(top, "Coin"); t.Cash = Child(top, "Cash"); t.Energy = Child(top, "Energy");
        // The top bar's menu layout: on the first frame Coin moves to (-300, 10) and Cash to (300,
        // 10), each keeping its own z.
        t.CoinPos = new Vector2(-300, 10); t.CashPos = new Vector2(300, 10);
        // Hidden at first; opening the levels view is expected to show it.
        m.ModeObj = Child(r, "Modes"); m.ModeObj.SetActive(false);
        m.door = Child(r, "Door");
        m.player = Child(r, "Player");
        m.playerAnim = m.player.AddComponent<Animator>();
        m.StorePrefab = Child(r, "Store");
        m.StorePrefab.AddComponent<NewStoreScript>().items = new StoreItemSctipt[0];
        m.StoreScreen = Child(r, "StoreScreen");
        Child<tk2dUIScrollableArea>(m.StoreScreen, "Scroll");
        // The store screen rests turned by -180 on z, which eulerAngles reads back as 180. Opening
        // the store turns it to 0.
        m.StoreScreen.transform.eulerAngles = new Vector3(0, 0, -180);
        m.PlayButton = Child(r, "Play");
        m.energyFillButton = Child(r, "EnergyFill");
        m.WeaponLockingItem = Child(r, "WeaponLock");
        // Each name must be a public field of MainMenu, because GetField returns null for any
        // other name and SetValue then fails. Every such panel rests at Off and shows at zero.
        foreach (var f in new[] { "BackButton", "Energy", "Notification", "LevelsMain", "LevelScreen", "RiotLevelScreen", "RateUs", "LevelUp", "IAPScreen" })
            typeof(MainMenu).GetField(f).SetValue(m, Panel(r, f, Vector3.zero, Off));
        // Text fields the menu writes: the currencies, the energy texts, the player level and the
        // level-up value.
        foreach (var f in new[] { "coinCurrency", "cashCurrency", "energyFillText", "energyTime", "levelNumber", "levelUpScreenVal" })
            typeof(MainMenu).GetField(f).SetValue(m, Child<TextMesh>(r, f));
        m.levelBar = Child(r, "LevelBar").transform;
        m.energyRefillSound = Child<AudioSource>(r, "RefillSound");
        m.levelUpSound = Child<AudioSource>(r, "LevelUpSound");
        m.mEnergyBar = Child<EnergyBar>(r, "EnergyBar");
        // The same 10 as maxEnergy.
        m.mEnergyBar.max = 10;

        // The IAP manager sits on the IAP panel object it controls.
        var iap = s.iap = m.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
        iap.MenuScript = m;
        iap.IAPScreen = m.IAPScreen;
        foreach (var f in new[] { "CoinsPanel", "CashPanel", "CoinsButton", "CashButton" })
            typeof(IAPScreenManager).GetField(f).SetValue(iap, Panel(r, f, Vector3.zero, Off));
        iap.backBtn = Child(r, "IAPBack");
        // The back button's collider starts off; opening a panel is expected to enable it.
        iap.backBtn.AddComponent<BoxCollider>().enabled = false;
        iap.inAppPrices = new IAPScreenManager.InappProduct[0];

        var lv = Child(r, "Levels");
        s.levels = m.levels = lv.AddComponent<LevelButtonsInitializer>();
        // The button count defaults to 30, three chapters of ten. Level numbers start at 1, and
        // every button starts as an escape level.
        s.levels.levels = new LevelButtonController[buttons];
        for (int i = 0; i < buttons; i++)
        {
            var b = s.levels.levels[i] = Child<LevelButtonController>(lv, (i + 1).ToString());
            b.level = i + 1;
            b.isEscapeLevel = true;
            b.menu = m;
            b.activeState = Child(b.gameObject, "Active");
            b.lockedState = Child(b.gameObject, "Locked");
            b.SelectedState = Child(b.gameObject, "Selected");
            // The selected child and all three stars start hidden, so whatever the tests find
            // shown was turned on by the button.
            b.SelectedState.SetActive(false);
            b.Active_Stars = new GameObject[3];
            for (int k = 0; k < 3; k++) { b.Active_Stars[k] = Child(b.gameObject, "Star" + k); b.Active_Stars[k].SetActive(false); }
        }
        foreach (var f in new[] { "chap1", "chap2", "chap3" })
            typeof(LevelButtonsInitializer).GetField(f).SetValue(s.levels, Child<tk2dSprite>(r, f).gameObject);
        // Activation runs Awake and OnEnable on everything at once; Start waits for the next
        // frame.
        r.SetActive(true);
        return s;
    }

    /// <summary>
    /// Marks all five tutorials as done. Without this, Play sends the player to tutorial levels 1
    /// to 5 first, as PlaySendsTutorialLevelsOneToFiveInOrderWithoutSpendingEnergy shows.
    /// </summary>
    public static void TutorialsDone()
    {
        PreferenceManager.setMovementtutorial();
        PreferenceManager.setfighttutorial();
        PreferenceManager.SetFireExtinguisherTutorial();
        PreferenceManager.setcarttutorial();
        PreferenceManager.setSuperMoveTutorial();
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsProgressThenPlayOpensChapterAndChosenLevelLoadsThroughLoadingScene()
    {
        // Escape level 12, 250 coins and 40 cash are stored before the menu is built, so the first
        // frame shows them.
        MenuScene.TutorialsDone();
        PreferenceManager.setEscapeLevel(12);
        PreferenceManager.setPlayerCoins(250);
        PreferenceManager.setPlayerCash(40);
        var s = MenuScene.Build();
        // The first frame runs Start, which fills the currencies and the player level.
        StandIn.Frame();

        Assert.Equal("250", s.menu.coinCurrency.text);
        Assert.Equal("40", s.menu.cashCurrency.text);
        Assert.Equal("4", s.menu.levelNumber.text);  // 2380 XP is below 2720
        // The level bar's x scale is the XP ratio, 2380 / 2720 ≈ 0.875.
        Assert.Equal(2380f / 2720f, s.menu.levelBar.localScale.x, 4);
        // A fresh start leaves item 1 bought and equipped.
        Assert.True(PreferenceManager.getitemBought(1));
        Assert.Equal(1, PreferenceManager.getItemEquipped());

        // Play opens the levels view at the chapter of the escape level. Level 12 lies in chapter
        // 2, so button index 11 is shown and index 0 is hidden.
        s.menu.OnPlayButtonPressed();
        StandIn.Run(1f);
        Assert.Equal(MainMenu.View.LEVELS, s.menu.currentView);
        Assert.False(s.menu.PlayButton.activeSelf);
        Assert.True(s.levels.levels[11].gameObject.activeSelf);  // chapter 2: levels 11-20
        Assert.False(s.levels.levels[0].gameObject.activeSelf);
        Assert.Equal(Vector3.zero, s.menu.LevelsMain.transform.localPosition);
        Assert.True(s.menu.ModeObj.activeSelf);

        // Pressing level 12 selects it and spends one unit at once: full energy of 10 drops to 9.
        s.levels.levels[11].SendMessage("OnPlayPressed");
        Assert.Equal(12, Constants.Selected_Level);
        Assert.Equal(9f, EnergyManager.EnergyValue, 2);
        StandIn.Run(1f);
        // A second later the fade overlay is heading for full opacity. Two seconds after that the
        // loading scene is up, with gameplay as its target.
        Assert.Equal(1f, s.fade.m_TargetScreenOverlayColor.a);
        StandIn.Run(2f);

        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(Constants.SceneName.Gameplay, SwitchScreenScript.Target);
        Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
        // No errors were logged along the whole path.
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void PlaySendsTutorialLevelsOneToFiveInOrderWithoutSpendingEnergy()
    {
        var s = MenuScene.Build();
        StandIn.Frame();
        // The five tutorial flags, in the order Play visits them.
        Action[] done = { PreferenceManager.setMovementtutorial, PreferenceManager.setfighttutorial,
            PreferenceManager.SetFireExtinguisherTutorial, PreferenceManager.setcarttutorial, PreferenceManager.setSuperMoveTutorial };
        // With no tutorial done, Play picks level 1. Marking each tutorial done moves the next
        // press on to the next level, up to 5.
        for (int k = 0; k < 5; k++)
        {
            s.menu.OnPlayButtonPressed();
            Assert.Equal(k + 1, Constants.Selected_Level);
            done[k]();
        }
        // Tutorial levels go straight to loading: the view stays START and energy stays at 10.
        Assert.Equal(MainMenu.View.START, s.menu.currentView);
        StandIn.Run(2.1f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(10f, EnergyManager.EnergyValue, 1);
    }

    [Fact]
    public void PlayOpensTheChapterOfTheEscapeLevel()
    {
        MenuScene.TutorialsDone();
        Constants.OnNextPressed = true;  // back from a level's "next": the menu opens the levels at once
        var s = MenuScene.Build();
        StandIn.Frame();
        // The flag is read at start: the view is already LEVELS, and the flag is cleared so it
        // acts only once.
        Assert.Equal(MainMenu.View.LEVELS, s.menu.currentView);
        Assert.False(Constants.OnNextPressed);
        var buttons = s.levels.levels;
        // Each case gives an escape level, the index of its chapter's first button and that
        // chapter's tab. Level 10 is the last of chapter 1, 20 is the last of chapter 2 and 21 is
        // the first of chapter 3. Exactly the ten buttons of that chapter are shown, and its tab
        // takes the "btn" sprite.
        foreach (var (level, first, chap) in new[] { (10, 0, s.levels.chap1), (20, 10, s.levels.chap2), (21, 20, s.levels.chap3) })
        {
            PreferenceManager.setEscapeLevel(level);
            s.menu.OnPlayButtonPressed();
            for (int i = 0; i < buttons.Length; i++)
                Assert.Equal(i >= first && i < first + 10, buttons[i].gameObject.activeSelf);
            Assert.Equal("btn", chap.GetComponent<tk2dSprite>().spriteName);
        }
        // Once the chapter changes, the first chapter's tab returns to "button-up".
        Assert.Equal("button-up", s.levels.chap1.GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void RiotLevelLoadsHintModeAndShortEnergyOpensTheEnergyView()
    {
        var s = MenuScene.Build();
        StandIn.Frame();
        // Riot mode, with the riot screen placed at zero so its slide away can be checked.
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        s.menu.RiotLevelScreen.transform.localPosition = Vector3.zero;
        s.menu.loadGameplayScene();
        StandIn.Run(0.8f);
        // After 0.8 s the riot screen is back at Off, and 2.1 s later the hintMode scene is
        // loaded.
        Assert.Equal(MenuScene.Off, s.menu.RiotLevelScreen.transform.localPosition);
        StandIn.Run(2.1f);
        Assert.Equal("hintMode", Application.loadedLevelName);

        // StandIn.Reset clears the state before the second scene is built.
        StandIn.Reset();
        PreferenceManager.setEnergyValue(0.05f);  // half a unit: less than a level costs
        s = MenuScene.Build();
        StandIn.Frame();
        s.menu.loadGameplayScene();
        StandIn.Run(3f);
        // No scene loads. The energy view opens at zero with its fill button shown.
        Assert.Equal("", Application.loadedLevelName);
        Assert.Equal(Vector3.zero, s.menu.Energy.transform.localPosition);
        Assert.True(s.menu.energyFillButton.activeSelf);
        Assert.Equal("1", s.menu.energyTime.text);  // (int)(570 s / 600) + 1
        s.menu.OnBackButtonPressed();  // back closes the energy view first
        StandIn.Run(0.7f);
        Assert.Equal(MenuScene.Off, s.menu.Energy.transform.localPosition);
        // Closing the energy view does not quit.
        Assert.False(Application.isQuitting);
    }

    [Fact]
    public void StoreOpensAtTheEquippedItemAndBackClosesItWithAnAttack()
    {
        // With item 3 equipped, the store is expected to open scrolled to 0.2.
        PreferenceManager.setItemEquipped(3);
        var s = MenuScene.Build();
        StandIn.Frame();
        s.menu.SendMessage("onStorePressed");
        StandIn.Run(0.7f);
        // The store view hides Play, turns the store screen to 0 and shows the back button.
        Assert.Equal(MainMenu.View.STORE, s.menu.currentView);
        Assert.Equal(0.2f, s.menu.StoreScreen.GetComponentInChildren<tk2dUIScrollableArea>().Value, 4);
        Assert.False(s.menu.PlayButton.activeSelf);
        Assert.Equal(0f, s.menu.StoreScreen.transform.eulerAngles.z, 1);
        Assert.Equal(Vector3.zero, s.menu.BackButton.transform.localPosition);

        // Back returns to START, turns the store back to 180, moves the weapon lock to x -1000 and
        // sets Attacking, which clears within 0.4 s.
        s.menu.OnBackButtonPressed();
        StandIn.Run(0.7f);
        Assert.Equal(MainMenu.View.START, s.menu.currentView);
        Assert.True(s.menu.PlayButton.activeSelf);
        Assert.Equal(180f, s.menu.StoreScreen.transform.eulerAngles.z, 1);
        Assert.Equal(-1000f, s.menu.WeaponLockingItem.transform.localPosition.x, 1);
        Assert.True(s.menu.playerAnim.GetBool("Attacking"));
        StandIn.Run(0.4f);
        Assert.False(s.menu.playerAnim.GetBool("Attacking"));
    }

    [Fact]
    public void IapCashScreenOpensItsPanelAndBackStepsOutOfItTwice()
    {
        var s = MenuScene.Build();
        StandIn.Frame();
        // The cash button sets isIAPView at once. By 1.8 s the IAP screen and the cash panel are
        // at zero and the back collider is on.
        s.menu.SendMessage("OnAdCashPressed");
        Assert.True(s.menu.isIAPView);
        StandIn.Run(1.8f);
        Assert.Equal(Vector3.zero, s.menu.IAPScreen.transform.localPosition);
        Assert.Equal(Vector3.zero, s.iap.CashPanel.transform.localPosition);
        Assert.True(s.iap.backBtn.GetComponent<BoxCollider>().enabled);

        s.menu.OnBackButtonPressed();  // panel -> offers
        StandIn.Run(1.3f);
        Assert.True(s.menu.isIAPView);
        Assert.Equal(MenuScene.Off, s.iap.CashPanel.transform.localPosition);
        s.menu.OnBackButtonPressed();  // offers -> menu
        Assert.False(s.menu.isIAPView);
        StandIn.Run(0.7f);
        Assert.Equal(MenuScene.Off, s.menu.IAPScreen.transform.localPosition);

        s.menu.SendMessage("OnAdCoinsPressed");  // coins: the offers screen, top bar slides in
        // The top bar starts its slide in from y 1030.
        Assert.Equal(1030f, s.topBar.transform.localPosition.y, 1);
        s.menu.OnBackButtonPressed();  // input ignored while it opens
        StandIn.Run(0.8f);
        // The earlier back press had no effect, so the view is still the IAP view.
        Assert.True(s.menu.isIAPView);
        Assert.Equal(Vector3.zero, s.menu.IAPScreen.transform.localPosition);
    }

    [Fact]
    public void LevelUpContinueAsksForRatingAtLevelsTwoAndFiveUnlessRated()
    {
        var s = MenuScene.Build();
        StandIn.Frame();
        foreach (var (escape, asks) in new[] { (5, true), (13, true), (7, false) })  // player levels 2, 5, 3
        {
            PreferenceManager.setEscapeLevel(escape);
            // RateUs is put back at Off each round, so only this round's continue can show it.
            s.menu.RateUs.transform.localPosition = MenuScene.Off;
            s.menu.SendMessage("OnLevelUpContinuePressed");
            StandIn.Run(1.5f);
            Assert.Equal(asks ? Vector3.zero : MenuScene.Off, s.menu.RateUs.transform.localPosition);
        }
        // LATER keeps the question open, while NO records HasRatedUs. After that, a continue at
        // level 5 no longer shows RateUs.
        s.menu.SendMessage("RateUsLATER");
        Assert.False(PreferenceManager.HasRatedUs);
        s.menu.SendMessage("RateUsNO");
        Assert.True(PreferenceManager.HasRatedUs);
        StandIn.Run(0.7f);
        Assert.Equal(MenuScene.Off, s.menu.RateUs.transform.localPosition);
        PreferenceManager.setEscapeLevel(5);
        s.menu.SendMessage("OnLevelUpContinuePressed");
        StandIn.Run(1.5f);
        Assert.Equal(MenuScene.Off, s.menu.RateUs.transform.localPosition);
        // YES opens the app rating link.
        s.menu.SendMessage("RateUsYES");
        Assert.Equal(Constants.APP_RATING_LINK_URL, Application.lastOpenedURL);
    }

    [Fact]
    public void BackFromLevelsReturnsToStartAndFromStartQuitsUnlessInputIgnored()
    {
        MenuScene.TutorialsDone();
        var s = MenuScene.Build();
        StandIn.Frame();
        // Play and then Back, each given 1.2 s. The view returns to START with Play shown, the
        // levels panel at Off and the door at y 0.
        s.menu.OnPlayButtonPressed();
        StandIn.Run(1.2f);
        s.menu.OnBackButtonPressed();
        StandIn.Run(1.2f);
        Assert.Equal(MainMenu.View.START, s.menu.currentView);
        Assert.True(s.menu.PlayButton.activeSelf);
        Assert.Equal(MenuScene.Off, s.menu.LevelsMain.transform.localPosition);
        Assert.Equal(0f, s.menu.door.transform.eulerAngles.y, 1);

        // While input is ignored, Back on the start view does nothing; once input is allowed
        // again, Back quits.
        s.menu.SetIgnoreInput(true);
        s.menu.OnBackButtonPressed();
        Assert.False(Application.isQuitting);
        s.menu.SetIgnoreInput(false);
        s.menu.OnBackButtonPressed();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void LeaderboardButtonSignsInFirstThenShowsTheBoard()
    {
        var s = MenuScene.Build();
        StandIn.Frame();
        // The first press only signs the local user in; the second shows the leaderboard once.
        s.menu.OnLeaderboardPressed();
        Assert.True(Social.localUser.authenticated);
        s.menu.OnLeaderboardPressed();
        Assert.Equal(1, ((UnityEngine.SocialPlatforms.Local)Social.Active).leaderboardShown);
    }

    [Fact]
    public void TopBarTakesTheMenuLayoutThenSlidesBackForOtherScreens()
    {
        MenuScene.TutorialsDone();
        var s = MenuScene.Build();
        // Coin is placed at (5, 5, 2) before the first frame, and the layout keeps its z of 2.
        s.topBar.Coin.transform.localPosition = new Vector3(5, 5, 2);
        StandIn.Frame();
        Assert.Equal(new Vector3(-300, 10, 2), s.topBar.Coin.transform.localPosition);
        Assert.Equal(new Vector3(300, 10, 0), s.topBar.Cash.transform.localPosition);

        s.menu.OnPlayButtonPressed();  // SetRestScreenBar
        // Leaving the start view puts Coin back where it stood before the layout and sets the bar
        // to y 1030. From there it slides to 0 within 1.2 s and is partway down after 0.6 s.
        Assert.Equal(new Vector3(5, 5, 2), s.topBar.Coin.transform.localPosition);
        Assert.Equal(1030f, s.topBar.transform.localPosition.y, 1);
        StandIn.Run(0.6f);
        float y = s.topBar.transform.localPosition.y;
        Assert.InRange(y, 1f, 1000f);
        StandIn.Run(0.6f);
        Assert.Equal(0f, s.topBar.transform.localPosition.y, 1);
        // The bar's renderer stays on.
        Assert.True(s.topBar.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void PositionArrayTweenMovesDisablesAndCallsBackAfterItsTime()
    {
        var root = new GameObject("root");
        // Two places, 0 and x 10, and a 1 s tween; the panel starts at 0.
        var p = MenuScene.Panel(root, "p", Vector3.zero, new Vector3(10, 0, 0));
        p.time = 1f;
        p.transform.localPosition = Vector3.zero;
        p.MoveToPostion(1);
        // Halfway through the second the panel is near x 5; after 1.1 s it is at 10.
        StandIn.Run(0.5f);
        Assert.Equal(5f, p.transform.localPosition.x, 0);
        StandIn.Run(0.6f);
        Assert.Equal(10f, p.transform.localPosition.x, 3);

        p.MoveToPostion(2, true, 0f);  // past the array: nothing starts
        bool called = false;
        // Moving to index 0 with disable and a 0.5 s delay takes 1.5 s in all, so the callback has
        // not run at 1.4 s and has run by 1.6 s. called ends up true, so the object was still
        // active when the callback ran; it is inactive afterwards.
        p.MoveToPostion(0, true, 0.5f, () => called = p.gameObject.activeSelf);
        StandIn.Run(1.4f);
        Assert.False(called);
        StandIn.Run(0.2f);
        Assert.True(called);
        Assert.False(p.gameObject.activeSelf);
        Assert.Equal(0f, p.transform.localPosition.x, 3);

        p.gameObject.SetActive(true);
        p.MoveToPostion(1, true, 0f);  // no delay: iTween's oncomplete disables
        StandIn.Run(1.1f);
        // After the 1 s tween the object is off.
        Assert.False(p.gameObject.activeSelf);
    }

    // ---- Game modes ----

    [Fact]
    public void SurvivalAlwaysStartsLevelOneAndLoadsGameplay()
    {
        // Escape progress of 9 makes no difference: survival selects level 1, spends one unit (10
        // to 9) and loads through LoadingScene.
        PreferenceManager.setEscapeLevel(9);
        var s = MenuScene.Build();
        var modes = s.menu.ModeObj.AddComponent<ModeSelection>();
        modes.menu = s.menu;
        StandIn.Frame();
        modes.OnSurvivalPressed();
        Assert.Equal(Constants.GAME_MODE.SURVIVAL, Constants.SelectedGameMode);
        Assert.Equal(1, Constants.Selected_Level);
        Assert.Equal(9f, EnergyManager.EnergyValue, 2);
        StandIn.Run(3f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        // Return_Game_Mode gives the mode as a label, "Survival:" here.
        Assert.Equal("Survival:", Constants.Return_Game_Mode());
    }

    [Fact]
    public void EscapeAndRiotClampStoredProgressAndShowTheirLevelScreen()
    {
        var s = MenuScene.Build();
        var modes = s.menu.ModeObj.AddComponent<ModeSelection>();
        modes.menu = s.menu;
        // The mode picker shares the menu's level screens. ModeScreen starts shown at zero so its
        // slide off can be checked.
        modes.LevelScreen = s.menu.LevelScreen;
        modes.RiotLevelScreen = s.menu.RiotLevelScreen;
        modes.ModeScreen = MenuScene.Panel(s.root, "ModeScreen", Vector3.zero, MenuScene.Off);
        modes.ModeScreen.transform.localPosition = Vector3.zero;
        StandIn.Frame();
        // 40 is written straight to PlayerPrefs, past what the setters allow, to check the clamp
        // on each press: escape to 31 and riot to 8.
        PlayerPrefs.SetInt(PreferenceManager.EscapeLevel, 40);
        PlayerPrefs.SetInt(PreferenceManager.RiotLevel, 40);

        modes.OnEscapePressed();
        Assert.Equal(31, PreferenceManager.getEscapeLevel());
        Assert.Equal(MainMenu.View.LEVELS, s.menu.currentView);
        Assert.Equal("Escape:", Constants.Return_Game_Mode());
        StandIn.Run(0.4f);
        Assert.Equal(1000f, s.menu.LevelScreen.transform.localPosition.y, 1);  // its delay of 0.5 s
        StandIn.Run(0.9f);
        // By 1.3 s the level screen is at zero and the mode screen is at Off.
        Assert.Equal(Vector3.zero, s.menu.LevelScreen.transform.localPosition);
        Assert.Equal(MenuScene.Off, modes.ModeScreen.transform.localPosition);

        modes.OnRiotPressed();
        Assert.Equal(8, PreferenceManager.getRiotLevel());  // setRiotLevel caps riot at 8
        Assert.Equal("Riot:", Constants.Return_Game_Mode());
        // The riot screen likewise reaches zero by 1.3 s.
        StandIn.Run(1.3f);
        Assert.Equal(Vector3.zero, s.menu.RiotLevelScreen.transform.localPosition);
    }

    [Fact]
    public void ModeBarsShowProgressOutOf31AndSurvivalKeepsItsBest()
    {
        // The bars show progress out of 31: escape 15 gives 15/31 ≈ 0.4839 and riot 4 gives 4/31 ≈
        // 0.129.
        PreferenceManager.setEscapeLevel(15);
        PreferenceManager.setRiotLevel(4);
        // The last survival score of 40 beats the stored best of 25, so the best becomes 40 and
        // both labels read "40".
        PreferenceManager.setSurvivalMax(25);
        PreferenceManager.setSurvLast(40);
        // Builds one mode tile with its bar and label; isEscapeLevel chooses escape or riot
        // progress.
        ModeIni Tile(bool escape)
        {
            var m = Make<ModeIni>();
            m.isEscapeLevel = escape;
            m.Levelbar = new GameObject("bar").transform;
            m.Levelvalue = Make<TextMesh>();
            return m;
        }
        ModeIni esc = Tile(true), riot = Tile(false);
        var surv = Make<Survivalunlocked>();
        surv.survmax = Make<TextMesh>();
        surv.survLast = Make<TextMesh>();
        StandIn.Frame();

        Assert.Equal(0.4839f, esc.Levelbar.localScale.x, 3);
        Assert.Equal("15", esc.Levelvalue.text);
        Assert.Equal(4f / 31f, riot.Levelbar.localScale.x, 4);
        Assert.Equal("4", riot.Levelvalue.text);
        Assert.Equal(40, PreferenceManager.getSurvivalMax());
        Assert.Equal("40", surv.survmax.text);
        Assert.Equal("40", surv.survLast.text);
    }

    [Fact]
    public void ModesDialogSlidesTilesInTurnAndHidesAfterTwoSeconds()
    {
        var root = new GameObject("dialog");
        // Built inactive so the three tiles are set and moved to y -500 before the dialog wakes.
        root.SetActive(false);
        var d = root.AddComponent<AnimateModesDialog>();
        d.Surv = MenuScene.Panel(root, "s", Vector3.zero);
        d.Esc = MenuScene.Panel(root, "e", Vector3.zero);
        d.Riot = MenuScene.Panel(root, "r", Vector3.zero);
        foreach (var t in new[] { d.Surv, d.Esc, d.Riot }) t.transform.localPosition = new Vector3(0, -500, 0);
        root.SetActive(true);
        // At 0.3 s Esc has started rising while Surv is still at -500, so the tiles start in turn,
        // not together.
        StandIn.Run(0.3f);
        Assert.True(d.Esc.transform.localPosition.y > -500f);
        Assert.Equal(-500f, d.Surv.transform.localPosition.y);
        // By 1.6 s Surv is at zero and the dialog is still shown; by 2.1 s it has hidden itself.
        StandIn.Run(1.3f);
        Assert.Equal(Vector3.zero, d.Surv.transform.localPosition);
        Assert.True(root.activeSelf);
        StandIn.Run(0.5f);
        Assert.False(root.activeSelf);
    }
}

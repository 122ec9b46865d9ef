// Dragon hunt: contract, dragons, kills against the total, timer, tutorial and scene helpers.
using System.Linq;
using UnityEngine;
using Xunit;

public class DragonTests : GameTest
{
    /// <summary>
    /// Assigned by Scene; the first test compares a dragon's NavMeshAgent destination with this
    /// object's position.
    /// </summary>
    GameObject player;
    DragonsSceneBehaviour scene;

    // The hunt scene: sound container, player, and the scene controller whose contract holds one
    // dragon type; its dragons wait inactive until picked.
    void Scene(float value, int minSpawn, params DragonController[] dragons)
    {
        // Each clip gets its own looping AudioSource, named after the clip, under one
        // SoundContainer-tagged parent. This lets the first test find "GameplayBGDragon" by name
        // and check that it is playing.
        var sounds = new GameObject("Sounds") { tag = "SoundContainer" };
        foreach (var s in new[] { "GameplayBG", "GameplayBGDragon", "DragonAlerted", "DragonDie", "DragonScreamFlying", "DragonIdle", "DragonScream", "DragonFire", "DragonClaw" })
        {
            var source = Make<AudioSource>(s);
            source.clip = Resources.Load<AudioClip>(s);
            source.loop = true;
            source.transform.parent = sounds.transform;
        }
        player = new GameObject("Player") { tag = "Player" };
        var go = new GameObject("Scene");
        // The controller is added while its object is inactive, so Unity holds back its Awake
        // until SetActive(true) below. By then the controller's references and contract are filled
        // in.
        go.SetActive(false);
        scene = go.AddComponent<DragonsSceneBehaviour>();
        scene.controlScript = Make<MouseLook>();
        scene.timer = Make<TextMesh>();
        scene.dragonCounts = Make<TextMesh>();
        scene.LevelWinFailPrefab = new GameObject("LevelWinFail");
        scene.LevelWinFailPrefab.SetActive(false);
        scene.contracts = go.AddComponent<DragonsContractController>();
        // The contract has a single DragonDefination whose prefabs are the given dragons. The
        // tests expect CashReward to be value times the dragon total: 500 × 2 = 1000 in the first
        // test and 100 × 2 = 200 in the second.
        scene.contracts.dragons = new[] { new DragonDefination { value = value, minSpawn = minSpawn, prefabs = dragons.Select(d => d.gameObject).ToArray() } };
        go.SetActive(true);
    }

    /// <summary>
    /// A dragon starts inactive, for the contract to pick and switch on. Only grounded dragons get
    /// a NavMeshAgent (speed 20); fliers move without one.
    /// </summary>
    static DragonController Dragon(bool grounded, Vector3 at)
    {
        var go = new GameObject("Dragon");
        go.SetActive(false);
        go.transform.position = at;
        var dragon = go.AddComponent<DragonController>();
        dragon.anim = go.AddComponent<Animator>();
        dragon.fire = go.AddComponent<ParticleSystem>();
        dragon.isGrounded = grounded;
        if (grounded) go.AddComponent<NavMeshAgent>().speed = 20f;
        return dragon;
    }

    [Fact]
    public void ContractPicksDragonsThatWanderUntilShotAndAllKillsWinTheHunt()
    {
        // There are two grounded dragons 200 units ahead and 60 apart, so neither starts near the
        // player.
        var a = Dragon(true, new Vector3(0, 0, 200));
        var b = Dragon(true, new Vector3(60, 0, 200));
        Scene(500, 2, a, b);
        StandIn.Run(1f);

        // After one second the counter reads kills over the total (0 of minSpawn 2). The level
        // message, cash (500 × 2) and XP come from the contract.
        Assert.Equal("(0/2)", scene.dragonCounts.text);
        Assert.Equal("Kill 2 Dragons.", Constants.Level_Message);
        Assert.Equal(1000, Constants.CashReward);
        Assert.Equal(5, Constants.Level_XP);
        Assert.True(a.anim.GetBool("IsWalking"));

        // One hit on a is expected to start the dragon music and send the other dragon, b, to the
        // player's position. The alert spreads beyond the dragon that was shot.
        a.gameObject.SendMessage("GotHit");
        Assert.True(GameObject.Find("GameplayBGDragon").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(player.transform.position, b.GetComponent<NavMeshAgent>().destination);

        // Each PlayDeathAnim counts one kill. The first leaves the counter at 1/2 with no end
        // screen. The second reaches the total, shows the win/fail object with isGameOver still
        // false, and records two kill shots.
        a.PlayDeathAnim();
        Assert.Equal("(1/2)", scene.dragonCounts.text);
        Assert.False(scene.LevelWinFailPrefab.activeSelf);
        b.PlayDeathAnim();
        Assert.True(scene.LevelWinFailPrefab.activeSelf);
        Assert.False(Constants.isGameOver);
        Assert.Equal(2, PreferenceManager.getKillShots());
    }

    [Fact]
    public void TypeDrawnAgainCountsItsDragonsOnce()
    {
        PreferenceManager.setRandomLevelNumber(17);   // level 16: three draws, all of the one type
        Scene(100, 2, Dragon(false, Vector3.zero), Dragon(false, Vector3.zero));
        // The level draws the same type three times, but its two dragons count once. The total is
        // 2, not 6, and the cash is 100 × 2.
        Assert.Equal(2, scene.TotalDragonCount);
        Assert.Equal(200, Constants.CashReward);
    }

    [Fact]
    public void TimerRunsWhileTheViewMovesAndRunningOutFailsTheHunt()
    {
        Scene(100, 1, Dragon(false, new Vector3(0, 50, 300)));
        // Runs in 0.25 s steps. After 2 s the timer shows 0:3. Five seconds with the view's
        // movement disabled leave it unchanged, so the clock only runs while the view can move.
        StandIn.Run(2f, 0.25f);
        Assert.Equal("0:3", scene.timer.text);
        scene.controlScript.isMovementDisabled = true;
        StandIn.Run(5f, 0.25f);
        Assert.Equal("0:3", scene.timer.text);
        scene.controlScript.isMovementDisabled = false;
        // Another 3.25 s of movement runs the timer out. The end screen shows, and this time
        // isGameOver is true: a lost hunt, unlike the win in the first test.
        StandIn.Run(3.25f, 0.25f);
        Assert.True(scene.LevelWinFailPrefab.activeSelf);
        Assert.True(Constants.isGameOver);
    }

    [Fact]
    public void GroundDragonNearThePlayerBreathesFireInSlowMotion()
    {
        // A grounded dragon only 10 units away attacks almost at once. Within 0.5 s time is slowed
        // below 1 and the player is still alive. After 5 more seconds the player is dead and
        // timeScale is back at 1.
        var dragon = Dragon(true, new Vector3(0, 0, 10));
        Scene(100, 1, dragon);
        StandIn.Run(0.5f);
        Assert.True(Time.timeScale < 1f);
        Assert.False(Constants.isGameOver);
        StandIn.Run(5f);
        Assert.True(Constants.isGameOver);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AlertedSkyGetsOneDiveAtATimeAndAHitDuringTheDiveSparesThePlayer()
    {
        var a = Dragon(false, new Vector3(0, 50, 100));
        var b = Dragon(false, new Vector3(20, 50, 100));
        Scene(100, 2, a, b);
        // One frame lets both dragons start before AlertAll. After the next frame only a may
        // attack, while b is sent back into the air.
        StandIn.Frame();
        scene.AlertAll(a);
        StandIn.Frame();
        Assert.True(a.anim.GetBool("CanAttack"));
        Assert.True(b.isBackInAir);

        // The messages follow the dive's order. A hit that lands after StartAttack but before
        // DiveEnd is expected to spare the player, even after 3 s.
        a.gameObject.SendMessage("DiveStart");
        a.gameObject.SendMessage("StartAttack");
        a.gameObject.SendMessage("GotHit");
        StandIn.Run(3f);
        Assert.False(Constants.isGameOver);
        // Once the dive ends, the attack turn passes on the next frame: b gets CanAttack and a
        // loses it.
        a.gameObject.SendMessage("DiveEnd");
        StandIn.Frame();
        Assert.True(b.anim.GetBool("CanAttack"));
        Assert.False(a.anim.GetBool("CanAttack"));
    }

    [Fact]
    public void DragonTutorialStepsOnFingerZoomScopeAndFire()
    {
        // The HUD is built inactive so its fields are set before Awake. MissionScreen and
        // pausePanel_ share one tween with no target positions.
        var hudGo = new GameObject("Hud");
        hudGo.SetActive(false);
        var hud = hudGo.AddComponent<HudScript>();
        hud.hudItems = new GameObject("HudItems");
        hud.MissionScreen = hud.pausePanel_ = Make<AnimateTweenUsingPositionArray>();
        hud.MissionScreen.positionTarget = new Vector3[0];
        hud.txtCash = Make<TextMesh>();
        hud.missionStarted = true;
        hudGo.SetActive(true);

        var go = new GameObject("Tutorial");
        go.SetActive(false);
        var tut = go.AddComponent<TutorialScript>();
        tut.hud = hud;
        tut.player = Make<PlayerScript>();
        tut.player.controlScript = Make<MouseLook>();
        tut.player.controlScript.isMovementDisabled = true;
        // Reflection fills every public GameObject field of TutorialScript with a new object named
        // after the field. Each dialogue's activeSelf can then be checked.
        foreach (var f in typeof(TutorialScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(tut, new GameObject(f.Name));
        // ZoomButton and Fire2 share one tween with two target positions.
        tut.ZoomButton = tut.Fire2 = Make<AnimateTweenUsingPositionArray>();
        tut.ZoomButton.positionTarget = new[] { Vector3.zero, Vector3.one };
        new GameObject("Dragon") { tag = Constants.T_ENEMY }.transform.position = new Vector3(10, 0, 0);
        go.SetActive(true);
        Assert.False(go.activeSelf);   // Awake hides it until the game shows it
        go.SetActive(true);

        // Pressing continue frees the player's movement. About 2 s later the navigation dialogue
        // is up and the player faces the dragon.
        tut.OnTouchContinuePressed();
        Assert.False(tut.player.controlScript.isMovementDisabled);
        StandIn.Run(2.1f);
        Assert.True(tut.navigationDialogue.activeSelf);
        Assert.Equal(90f, tut.player.transform.eulerAngles.y, 2);
        // A full press and release of mouse button 0 completes the finger step. After 1.6 s the
        // navigation dialogue gives way to the zoom dialogue.
        StandIn.Mouse(0, true); StandIn.Frame();
        StandIn.Mouse(0, false); StandIn.Run(1.6f);
        Assert.False(tut.navigationDialogue.activeSelf);
        Assert.True(tut.ZoomDialogue.activeSelf);

        // Each step waits on its own signal: the ZoomPressed flag, then a ButtonDown on a
        // ScopeZoomScript, then the PlayerHasFired flag. The last step pauses the game, and
        // onShootAgainPressed resumes it.
        Constants.ZoomPressed = true;
        StandIn.Run(0.6f);
        Assert.False(tut.ZoomDialogue.activeSelf);
        Assert.True(tut.ZoomInOutDialogue.activeSelf);
        Make<ScopeZoomScript>().SendMessage("ButtonDown");
        StandIn.Run(1.1f);
        Assert.False(tut.ZoomInOutDialogue.activeSelf);
        Assert.True(tut.FireDialogue.activeSelf);
        Constants.PlayerHasFired = true;
        StandIn.Run(1.6f);
        Assert.True(tut.ShootAgainDialogue.activeSelf);
        Assert.True(Methods.isPaused());
        tut.onShootAgainPressed();
        Assert.False(Methods.isPaused());
    }

    [Fact]
    public void EnvironmentLoadsOntoTheLoaderFlyerStopsWithItsDragonChildrenWakeInTurn()
    {
        // When asked for this scene name, the builder creates an object named Environment. The
        // test then expects it moved to the loader's position.
        StandIn.SceneBuilder = name => { if (name == "Dragon_simulator_New_Day") new GameObject("Environment"); };
        var loader = Make<GamePlayEnvirontmentLoader>();
        loader.transform.position = new Vector3(5, 0, 7);
        StandIn.Run(0.1f);
        // Unity's overloaded comparison treats a destroyed object as null, so this checks that the
        // loader survives the load.
        Assert.True(loader != null);
        Assert.Equal(new Vector3(5, 0, 7), GameObject.Find("Environment").transform.position);

        var rig = new GameObject("Rig");
        var dragon = Dragon(false, Vector3.zero);
        dragon.transform.parent = rig.transform;
        // The flyer sits on the dragon but moves the parent rig. The rig goes from the origin
        // toward z = 100 over 2 s, so after 1 s it is strictly between the ends.
        var flyer = dragon.gameObject.AddComponent<SraightFlyer>();
        flyer.startPos = new GameObject("Start").transform;
        flyer.endPos = new GameObject("End").transform;
        flyer.endPos.position = new Vector3(0, 0, 100);
        flyer.duration = 2f;
        Scene(100, 1, dragon);
        StandIn.Run(1f);
        float z = rig.transform.position.z;
        Assert.InRange(z, 1f, 99f);
        // After the death the rig's z stays where it was, to one decimal place, for another
        // second: a dead flyer stops.
        dragon.PlayDeathAnim();
        StandIn.Run(1f);
        Assert.Equal(z, rig.transform.position.z, 1);

        var wave = new GameObject("Wave");
        var delayed = wave.AddComponent<DragonDelayedActivate>();
        delayed.animModels = new[] { Make<Animator>() };
        for (int i = 0; i < 2; i++) { var c = new GameObject("C" + i); c.SetActive(false); c.transform.parent = wave.transform; }
        StandIn.Frame();
        // After one frame the delayed activator has set CanAttack on its animators. The second
        // inactive child wakes only after about 2 s.
        Assert.True(delayed.animModels[0].GetBool("CanAttack"));
        Assert.False(wave.transform.GetChild(1).gameObject.activeSelf);
        StandIn.Run(2.1f);
        Assert.True(wave.transform.GetChild(1).gameObject.activeSelf);
    }
}

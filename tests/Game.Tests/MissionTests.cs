// Mission setup: EnemySpawnManager places a level from its LevelSpawnDef and spawns the enemies.
// GameplayScene builds the gameplay scene's objects (HUD, spawn manager, player, camera, pools) as the
// scene holds them; HudTests and HealthTests use it too.
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the objects that the HUD, spawn manager and kill-bonus manager reference and wires their
/// fields to each other while the HUD object is inactive, then activates the HUD last. Each test
/// registers its level definition with Def before constructing a scene, and only runs time
/// afterwards, so level setup finds both the definition and a fully wired scene.
/// </summary>
class GameplayScene
{
    public HudScript hud;
    public EnemySpawnManager spawner;
    public KillBonusManager bonus;
    /// <summary>
    /// Public so that tests can read what level setup changes: the root that the level moves, the
    /// rig that the level turns, the prefab that spawns copy, and the cash bonus.
    /// </summary>
    public GameObject player, playerRoot, camRig, enemyPrefab, cashBonus;

    /// <summary>
    /// Tag and parent are set only when given; null leaves the Unity defaults, which are untagged
    /// and at the scene root.
    /// </summary>
    static GameObject Go(string name, string tag = null, Transform parent = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }
    /// <summary>
    /// Returns the added component rather than its object, so callers can assign it straight to
    /// typed fields.
    /// </summary>
    static T C<T>(string name, Transform parent = null) where T : Component { return Go(name, null, parent).AddComponent<T>(); }

    /// <summary>
    /// Index 0 of positionTarget is on screen at the origin and index 1 is 1000 units up; the panel
    /// starts at index 1.
    /// </summary>
    static AnimateTweenUsingPositionArray Panel(string name)
    {
        var p = C<AnimateTweenUsingPositionArray>(name);
        p.positionTarget = new[] { Vector3.zero, new Vector3(0, 1000, 0) };
        p.transform.localPosition = p.positionTarget[1];   // off screen until shown
        return p;
    }

    // An enemy prefab as the level's riot/escape list holds it.
    public static GameObject EnemyPrefab()
    {
        // The enemy tag is what Enemies and FindGameObjectWithTag search for, so only spawned
        // copies of this prefab are counted.
        var e = Go("Guard", Constants.TANK3D_TAG_ENEMY);
        e.AddComponent<NavMeshAgent>(); e.AddComponent<AudioSource>(); e.AddComponent<CapsuleCollider>();
        // Starts as an empty array; a position carrying PetrolPositions is expected to replace it
        // with that list.
        e.AddComponent<EnemyPetrol>().points = new Transform[0];
        var ai = e.AddComponent<AIController>();
        ai.Anim = e.AddComponent<Animator>();
        // This target tag is expected to survive spawning when the level's own Target_Tag is
        // empty.
        ai.PrimaryTarget_Tag = Constants.TANK3D_TAG_PLAYER;
        var h = e.AddComponent<HealthController>();
        h.characterType = HealthController.ObjectType.ENEMY;
        h.canGiveBonus = true;
        // NONE on the prefab; a spawned copy is expected to take the CASH drop and value 25 from
        // its level position instead.
        h.dropType = Bonus.BonusType.NONE;
        // The weapon is a child object, and its hitDamage is where tests read the damage given to
        // each spawn, either 7 from a position or the survival cycle.
        e.AddComponent<AttackAnimationEventReciever>().weapon = C<Weapon>("Stick", e.transform);
        e.AddComponent<bloodSpillScript>().bloodSpill = Go("Blood", null, e.transform);
        Go("Sky001", null, e.transform);
        Go("tutorialCollider", null, e.transform);
        // The object returned by StandIn.MakeAsset, not e itself, is what the spawn lists hold.
        return StandIn.MakeAsset(e);
    }

    /// <summary>
    /// Def's object stays at the origin, so a world position given here equals the child's local
    /// position.
    /// </summary>
    static Transform Place(GameObject def, Vector3 at)
    {
        var t = Go("At", null, def.transform).transform;
        t.position = at;
        return t;
    }

    // A level definition with one enemy position per entry of positions (x), registered as level data.
    public static LevelSpawnDef Def(string path, bool escape, params float[] positions)
    {
        var go = Go("Def");
        var def = go.AddComponent<LevelSpawnDef>();
        def.levelDescription = "Find the key and get out";
        // Expected to be copied into Constants.Password.
        def.password = "4711";
        // Expected to reach hud.timeToComplete.
        def.levelDuration = 90;
        def.Target_Tag = Constants.TANK3D_TAG_PLAYER;
        // BACKWARD is expected to yaw the camera rig to 180 degrees.
        def.CameraAngle = Constants.CAMERA_ANGLE.BACKWARD;
        def.isEscapeLevel = escape;
        // Level setup moves playerRoot, not the player, to (1,0,2).
        def.playerPosition = Place(go, new Vector3(1, 0, 2));
        def.EscapeCheckPint = Place(go, new Vector3(50, 0, 50));
        // The 90-degree yaw is expected to carry over to the scene's safe area.
        def.SafeArea = Place(go, new Vector3(60, 0, 60));
        def.SafeArea.rotation = Quaternion.Euler(0, 90, 0);
        // ToArray runs the lambda once per entry, so every position object exists before the
        // definition is registered.
        def.positions = positions.Select(x =>
        {
            var p = Place(go, new Vector3(x, 0, 10)).gameObject.AddComponent<LevelPositionData>();
            p.health = 30; p.damage = 7; p.dropType = Bonus.BonusType.CASH; p.dropValue = 25;
            return p;
        }).ToArray();
        // Registered last, once every field and position is filled in.
        StandIn.RegisterResource(path, go);
        return def;
    }

    public GameplayScene()
    {
        camRig = Go("CamRig");
        // The MainCamera tag makes Camera.main return this camera, and as a child of the rig it
        // turns when the level turns the rig.
        var cam = Go("Main Camera", "MainCamera", camRig.transform);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraSecondOption>();
        Go("Music", "BackGroundMusic").AddComponent<AudioSource>();
        Go("CriticalShotSound", "CriticalShot").AddComponent<AudioSource>();

        // playerRoot carries the player-position tag, and it is what the level places; the player
        // moves with it as its child.
        playerRoot = Go("PlayerRoot", Constants.TAG_PLAYER_POSITION);
        player = Go("Player", Constants.TANK3D_TAG_PLAYER, playerRoot.transform);
        player.AddComponent<CharacterController>(); player.AddComponent<Animator>(); player.AddComponent<AudioSource>();
        // Starts disabled; the first mission test expects level setup to enable it.
        player.AddComponent<NavMeshAgent>().enabled = false;
        player.AddComponent<Controller3DExample>();
        player.AddComponent<HealthController>().characterType = HealthController.ObjectType.PLAYER;

        // The HUD is built inactive so that its OnEnable finds its fields set, as in the scene.
        var hudGo = Go("Hud", Constants.T_HUD);
        hudGo.SetActive(false);
        hud = hudGo.AddComponent<HudScript>();
        hud.player = player;
        hud.txtCash = C<TextMesh>("Cash"); hud.timerText = C<TextMesh>("Timer");
        hud.missionDetail = C<TextMesh>("Mission"); hud.missionDetail1 = C<TextMesh>("Night");
        hud.levelUpScreenVal = C<TextMesh>("LevelUpVal");
        hud.TimerSprite = C<tk2dClippedSprite>("TimerBar");
        hud.healthBar = C<tk2dUIProgressBar>("HealthBar");
        hud.playerWin = C<AudioSource>("Win");
        hud.playerWin.clip = Resources.Load<AudioClip>("Sounds/Win");
        hud.playerLoose = C<AudioSource>("Loose");
        hud.hudItems = Go("HudItems"); hud.pauseBtn = Go("Pause"); hud.timepanel = Go("TimePanel"); hud.SuperMove = Go("SuperMove");
        hud.CriticalShot = C<critical_shot>("CriticalShotText").gameObject;
        hud.CriticalShot.SetActive(false);
        hud.MissionScreen = Panel("MissionScreen"); hud.pausePanel_ = Panel("PausePanel");
        hud.RateUs = Panel("RateUs"); hud.LevelUp = Panel("LevelUp");
        hud.levelFailComplete = Panel("LevelWinFail").gameObject;
        hud.levelFailComplete.SetActive(false);

        spawner = Go("SpawnManager", "SpawnManager").AddComponent<EnemySpawnManager>();
        // The HUD and spawner point at each other; the HUD's onMissionContinuePressed is what
        // wakes spawned enemies in the tests.
        hud.spawnManager = spawner;
        spawner.HUDscript = hud;
        enemyPrefab = EnemyPrefab();
        // Both the normal and riot lists are one shared one-entry array, so every spawn in either
        // mode copies enemyPrefab.
        spawner.enemyPrefabs = spawner.enemyPrefabs_RiotMode = new[] { enemyPrefab };
        spawner.wife = C<Civilian>("Wife").gameObject;
        spawner.wife.GetComponent<Civilian>().enabled = false;   // the companion's walk is tested in CompanionTests
        // These placeholder objects are what level setup moves, shows or hides; the escape and
        // riot tests assert their positions and active states.
        spawner.escapeCheckPoint = Go("EscapeCheckPoint"); spawner.safeArea = Go("SafeArea"); spawner.guidingArrow = Go("Arrow");
        spawner.inital_checkPoint = Go("InitialCheckPoint"); spawner.LockedDoor = Go("LockedDoor"); spawner.BlockedDoor = Go("BlockedDoor");
        spawner.Grenade = Go("Grenade"); spawner.Key = Go("Key"); spawner.GasCylinder = Go("Gas");
        spawner.ComputerRoom = Go("ComputerRoom"); spawner.WeaponBat = Go("Bat"); spawner.LaserCARD = Go("Card");

        bonus = Go("KillBonus", Constants.Kill_BONUS_MANAGER).AddComponent<KillBonusManager>();
        bonus.hud = hud;
        bonus.killedbar = C<TextMesh>("Killed");
        cashBonus = Go("CashBonus", "CashBonus");
        cashBonus.AddComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
        // The bonus manager holds the object returned by MakeAsset, not the scene object itself.
        bonus.cashBonus = StandIn.MakeAsset(cashBonus);
        bonus.tutorialGift = Go("TutorialGift");
        C<Bonus>("Gift", bonus.tutorialGift.transform);
        bonus.gift1 = C<Bonus>("Gift1").gameObject; bonus.gift2 = C<Bonus>("Gift2").gameObject; bonus.gift3 = C<Bonus>("Gift3").gameObject;
        // Every level holds the tutorial object; its steps are tested in TutorialTests.
        var tut = Go("Tutorial");
        // The script is added and disabled while the object is inactive, so activation runs only
        // its Awake; its OnEnable, Start and Update do not run.
        tut.SetActive(false);
        tut.AddComponent<tutorialScripts>().enabled = false;
        tut.SetActive(true);

        // Activated last so that HudScript's Awake and OnEnable see every field assigned above.
        hudGo.SetActive(true);
    }

    /// <summary>
    /// FindGameObjectsWithTag searches only active objects and runs again on each read, so a spawn
    /// made later shows up on the next access.
    /// </summary>
    public GameObject[] Enemies { get { return GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY); } }
}

public class MissionTests : GameTest
{
    [Fact]
    public void EscapeLevelIsPlacedFromItsDefinitionAndEnemiesWakeWhenTheMissionStarts()
    {
        // Level 3 matches the Lvl3 path below, the "Night  3" text and the Mission3:Start event.
        Constants.Selected_Level = 3;
        GameplayScene.Def("LevelDetails_StickMan/Lvl3", true, 5f, -5f);
        var scene = new GameplayScene();
        // A short run is expected to complete level setup and spawning; the enemies exist but stay
        // asleep until the mission screen is dismissed.
        StandIn.Run(0.1f);

        Assert.Equal("4711", Constants.Password);
        Assert.Equal(90, scene.hud.timeToComplete);
        Assert.Equal("Night  3", scene.hud.missionDetail1.text);
        Assert.Equal(new Vector3(1, 0, 2), scene.playerRoot.transform.position);
        Assert.True(scene.player.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(180f, scene.camRig.transform.eulerAngles.y, 3);   // BACKWARD
        Assert.Equal(new Vector3(50, 0, 50), scene.spawner.escapeCheckPoint.transform.position);
        var enemies = scene.Enemies;
        Assert.Equal(2, enemies.Length);
        // Only one of the two positions is checked here; the other spawn is at (-5,0,10).
        Assert.Contains(enemies, e => e.transform.position == new Vector3(5, 0, 10));
        Assert.All(enemies, e =>
        {
            // Values from the LevelPositionData: health 30 and damage 7, while AI stays off before
            // the mission starts.
            Assert.False(e.GetComponent<AIController>().isEnabled);
            Assert.Equal(30f, e.GetComponent<HealthController>().health);
            Assert.Equal(7f, e.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage);
        });
        // Level setup must record exactly one start event for mission 3.
        Assert.Single(GA_Wrapper.Events, e => e.EventId.Contains("Mission3:Start"));

        scene.hud.onMissionContinuePressed();
        // Dismissing the mission screen turns on AI for every enemy already spawned.
        Assert.All(enemies, e => Assert.True(e.GetComponent<AIController>().isEnabled));
        // The whole sequence must log no errors.
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void SurvivalSpawnsEveryTwoSecondsOnlyOnceTheMissionStarts()
    {
        Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
        GameplayScene.Def("LevelDetails/SurvivalLevel", false, 3f);
        var scene = new GameplayScene();
        // Three seconds pass before the mission starts: nothing spawns, and the companion and
        // timer panel stay hidden.
        StandIn.Run(3f, 0.05f);
        Assert.Empty(scene.Enemies);
        Assert.False(scene.spawner.wife.activeSelf);
        Assert.False(scene.hud.timepanel.activeSelf);

        scene.hud.onMissionContinuePressed();
        StandIn.Run(4.5f, 0.05f);   // ticks at 4 s and 6 s
        var enemies = scene.Enemies;
        // Survival spawns come awake at once, because the mission has already started.
        Assert.All(enemies, e => Assert.True(e.GetComponent<AIController>().isEnabled));
        // Damage cycles 2, 3, 4, 5, 1 as the count goes 1 to 5.
        Assert.Equal(new[] { 2f, 3f }, enemies.Select(e => e.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage).OrderBy(d => d));
    }

    /// <summary>
    /// Sets mode and level before registering the definition under the matching Lvl path, so setup
    /// can change it before the scene exists. It then runs 0.1 s so level setup is done before the
    /// spawner is returned; with no enemies given, the definition has no positions.
    /// </summary>
    static EnemySpawnManager Load(Constants.GAME_MODE mode, int level, bool escape, System.Action<LevelSpawnDef> setup, params float[] enemies)
    {
        Constants.SelectedGameMode = mode;
        Constants.Selected_Level = level;
        setup(GameplayScene.Def("LevelDetails_StickMan/Lvl" + level, escape, enemies));
        var scene = new GameplayScene();
        StandIn.Run(0.1f);
        return scene.spawner;
    }

    /// <summary>
    /// An extra child of the definition at (x,0,0), for fields Def leaves unset; assertions compare
    /// moved objects against these x values.
    /// </summary>
    static Transform At(LevelSpawnDef def, float x)
    {
        var t = new GameObject("At" + x).transform;
        t.SetParent(def.transform);
        t.position = new Vector3(x, 0, 0);
        return t;
    }

    [Fact]
    public void OnlyTheFirstPickupFlagIsSetUpAndTheSafeAreaTakesItsOwnTurn()
    {
        // Initial checkpoint, third checkpoint, grenade and gas cylinder are all set, yet only the
        // grenade is expected to be set up; the key and gas cylinder stay hidden.
        var sp = Load(Constants.GAME_MODE.ESCAPE, 6, true, d =>
        {
            d.initaL_check_point = d.thirdCheckPoint = d.isGrenadeLevel = d.isGasCylinderLevel = true;
            d.initaL_check_pos = At(d, 3);
            d.lockedDoor = At(d, 8);
        });
        Assert.True(sp.Grenade.activeSelf && Constants.isGernadeLevel);
        Assert.False(sp.GasCylinder.activeSelf || sp.Key.activeSelf || Constants.isGasCylinderLevel);
        Assert.False(Constants.DoorOpened || Constants.initalReached);
        // With these flags lockedDoor's position goes to BlockedDoor, whereas on the key-only
        // level below it moves LockedDoor.
        Assert.Equal(new Vector3(8, 0, 0), sp.BlockedDoor.transform.position);
        Assert.Equal(new Vector3(3, 0, 0), sp.inital_checkPoint.transform.position);
        Assert.True(sp.wife.GetComponent<Civilian>().isKeyLevel);
        Assert.Same(sp.safeArea, sp.wife.GetComponent<Civilian>().safeArea);
        // The 90-degree yaw set on SafeArea in Def.
        Assert.Equal(90f, sp.safeArea.transform.eulerAngles.y, 3);
        Assert.False(sp.wife.activeSelf);   // no wifePosition
    }

    [Fact]
    public void KeyLevelMovesTheLockedDoorButOnlyTheComputerRoomShowsIt()
    {
        // With the initial checkpoint alone, the key is shown, ComputerRoomReached is already set,
        // and lockedDoor moves LockedDoor.
        var sp = Load(Constants.GAME_MODE.ESCAPE, 6, true, d => { d.initaL_check_point = true; d.initaL_check_pos = At(d, 3); d.lockedDoor = At(d, 8); });
        Assert.True(sp.Key.activeSelf && Constants.ComputerRoomReached);
        Assert.Equal(new Vector3(8, 0, 0), sp.LockedDoor.transform.position);

        // Reset comes before a second Load in the same test, so the assertions below see only the
        // second scene.
        StandIn.Reset();
        // On a computer-room level the room is moved to (20,0,0); ComputerRoomReached stays false
        // while initalReached is set and the initial checkpoint is hidden.
        sp = Load(Constants.GAME_MODE.ESCAPE, 6, true, d => { d.ComputerRoomLevel = true; d.ComputerRoomPos = At(d, 20); });
        Assert.Equal(new Vector3(20, 0, 0), sp.ComputerRoom.transform.position);
        Assert.False(Constants.ComputerRoomReached);
        Assert.True(Constants.ComputerRoomLevel && Constants.initalReached);
        Assert.False(sp.inital_checkPoint.activeSelf);
    }

    [Fact]
    public void RiotLevelHidesTheEscapePartsAndLevelSevenItsCheckpoint()
    {
        // A riot level without the escape flag: all four escape parts are hidden.
        var sp = Load(Constants.GAME_MODE.RIOT, 7, false, d => { });
        Assert.False(sp.escapeCheckPoint.activeSelf || sp.guidingArrow.activeSelf || sp.safeArea.activeSelf || sp.inital_checkPoint.activeSelf);

        StandIn.Reset();
        // The same level with the escape flag keeps the safe area shown, but escapeCheckPoint
        // stays hidden.
        sp = Load(Constants.GAME_MODE.RIOT, 7, true, d => { });
        Assert.False(sp.escapeCheckPoint.activeSelf);
        Assert.True(sp.safeArea.activeSelf);
    }

    [Fact]
    public void PoolsTakeTheDefinitionsTextsHintsAndFenceTimings()
    {
        var sp = Load(Constants.GAME_MODE.ESCAPE, 6, true, d =>
        {
            d.TextOnWall = new[] { At(d, 4).gameObject.AddComponent<TextMesh>() };
            d.TextOnWall[0].text = "1 2 3";
            d.PopUpDes = new[] { At(d, 5).gameObject.AddComponent<HintDesc>() };
            d.PopUpDes[0].desc = "Press the button";
            d.LaserFencePos = new[] { At(d, 6) };
            d.LaserFencePos[0].localScale = new Vector3(2, 9, 3);
            d.LaserFencePos[0].gameObject.AddComponent<DoneLaserBlinking>().onTime = 1.5f;
            d.CardPosition = At(d, 7);
        });
        var wall = new GameObject("Wall").AddComponent<TextMesh>();
        var hint = new GameObject("Hint").AddComponent<HintDesc>();
        var fence = new GameObject("Fence").AddComponent<DoneLaserBlinking>();
        // Only this y of 4 is expected to survive SetPositions; x and z take the definition's 2
        // and 3, giving (2, 4, 3).
        fence.transform.localScale = new Vector3(1, 4, 1);
        // The spawner's pools are swapped for fresh one-entry arrays after loading, and
        // SetPositions is called directly, so these objects receive the definition's values.
        sp.TextMeshOnWall = new[] { wall };
        sp.PopUpDes = new[] { hint };
        sp.LaserFence = new[] { fence.gameObject };
        sp.SetPositions();

        Assert.Equal("1 2 3", wall.text);
        Assert.Equal(new Vector3(4, 0, 0), wall.transform.position);
        Assert.True(hint.IsAcTive);
        Assert.Equal("Press the button", hint.desc);
        Assert.Equal(1.5f, fence.onTime);
        Assert.Equal(new Vector3(2, 4, 3), fence.transform.localScale);   // height kept
        Assert.Equal(new Vector3(7, 0, 0), sp.LaserCARD.transform.position);
    }

    [Fact]
    public void SpawnedEnemiesTakeAngerPatrolAndTargetFromTheirPositions()
    {
        // Captured from the setup callback so the assertion can compare the spawned enemy's points
        // with these two transforms.
        Transform[] patrol = null;
        var sp = Load(Constants.GAME_MODE.ESCAPE, 6, true, d =>
        {
            d.Target_Tag = string.Empty;
            d.runThreshold = 9;
            // STANDINGANGRY is expected to set the spawned enemy's IsAngry animator flag.
            d.positions[0].type = LevelPositionData.PositionType.STANDINGANGRY;
            patrol = new[] { At(d, 1), At(d, 2) };
            d.positions[0].gameObject.AddComponent<PetrolPositions>().PetrolPositionsList = patrol;
        }, 5f);
        // The single position at x 5 gives exactly one enemy to find.
        var e = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
        Assert.True(e.GetComponent<Animator>().GetBool("IsAngry"));
        Assert.Equal(patrol, e.GetComponent<EnemyPetrol>().points);
        Assert.Equal(Constants.TANK3D_TAG_PLAYER, e.GetComponent<AIController>().PrimaryTarget_Tag);   // the prefab's own
        Assert.Equal(9f, e.GetComponent<AIController>().runThreshold);
        // The 25 comes from Def's cash drop on every position.
        Assert.Equal(25, e.GetComponent<HealthController>().dropValue);
    }
}

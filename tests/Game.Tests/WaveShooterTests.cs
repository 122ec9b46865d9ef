// Wave shooter: enemies of five kinds against the level state and the player, the level
// managers, the level switch, aircraft, pools and aiming.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test sets up a level or a single system, drives it with StandIn frames and runs, and checks
/// health, pool counts and static LMC and Constants values.
/// </summary>
public class WaveShooterTests : GameTest
{
    /// <summary>
    /// Set by Level or by a test itself. Enemies and aircraft aim at this object, which carries the
    /// Player tag.
    /// </summary>
    PlayerScript player;

    /// <summary>
    /// Every test that calls this has a Hud-tagged object, a tagged player and a current level with
    /// the given mission type.
    /// </summary>
    void Level(LevelData.MissionType type)
    {
        new GameObject("Hud") { tag = "Hud" };
        player = Make<PlayerScript>("Player", "Player");
        // LMC.currentLevelData is static, so the last level created decides the mission type for
        // the enemies that follow.
        LMC.currentLevelData = new LevelData { missionType = type };
    }

    // An enemy prefab of a kind, pooled: collider, health bar and the parts its kind moves, an
    // agent when it walks on the navigation mesh.
    static T Enemy<T>(bool agent, System.Action<T> fit = null) where T : EnemyScript
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.AddComponent<BoxCollider>();
        if (agent) go.AddComponent<NavMeshAgent>();
        var enemy = go.AddComponent<T>();
        enemy.rotationSpeed = 5f;
        // Fills every public field still null on the new component. A GameObject field gets the
        // child part itself, and an AudioSource or ParticleEmitter field gets that component added
        // to the part. For other field types the part is created but the field stays null.
        // Value-type fields are never null and are skipped.
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(enemy) == null))
        {
            var part = new GameObject(f.Name);
            part.transform.parent = go.transform;
            if (f.FieldType == typeof(GameObject)) f.SetValue(enemy, part);
            else if (f.FieldType == typeof(AudioSource) || f.FieldType == typeof(ParticleEmitter)) f.SetValue(enemy, part.AddComponent(f.FieldType));
        }
        // The optional fit runs after the generic parts, so it can add pieces the reflection loop
        // cannot build, such as the soldier's animator models.
        fit?.Invoke(enemy);
        StandIn.MakeAsset(go);
        // CreatePool registers the prefab. Spawn then takes copies from the pool, and recycled
        // copies are counted back by ObjectPool.Count.
        enemy.CreatePool();
        return enemy;
    }

    /// <summary>
    /// isFiring is private on the EnemyScript base, so it is read by reflection. GetField returns
    /// null and this throws if the field does not exist.
    /// </summary>
    static bool Firing(EnemyScript e) { return (bool)typeof(EnemyScript).GetField("isFiring", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e); }

    [Fact]
    public void SoldierRunsInFiresAtThePlayerAndDiesCountedThenGoesBackToThePool()
    {
        Level(LevelData.MissionType.StandAndDeliver);
        var prefab = Enemy<EnemySoldierScript>(true, e =>
        {
            e.animScript = e.gameObject.AddComponent<ModelAnimatorScript>();
            e.animScript.copModel = new GameObject("Cop");
            e.animScript.gangsterModel = new GameObject("Gangster");
            e.animScript.cop = e.animScript.copModel.AddComponent<Animator>();
        });
        var soldier = prefab.Spawn(new Vector3(0, 0, 50));
        var anim = soldier.animScript.cop;
        LMC.g_enemyUnitsRemaining = 1;
        int killed = 0;
        EnemyScript.OnEnemyKilled += () => killed++;

        // A spawn 50 units out, with speed 10 and stop distance 5, reaches firing range within the
        // 6 s run.
        soldier.onSoldierSpawnSAD(new EnemyDO { health = 30, fireDamage = 10, fireRate = 1, moveSpeed = 10, stopDistance = 5, recycleDelay = 2 });
        Assert.Equal((int)ANIMSTATES.Infantry.RUNNING, anim.GetInteger("State"));
        StandIn.Run(6f);
        Assert.InRange(soldier.transform.position.z, 5.5f, 15f);
        Assert.Equal((int)ANIMSTATES.Infantry.FIRE, anim.GetInteger("State"));
        // Each hit removes fireDamage 10 from 100, so the remaining health stays a multiple of 10.
        Assert.True(player.health < 100f && player.health % 10f == 0f);

        Assert.False(soldier.setDamage(20));
        // 20 of 30 health taken leaves 10 / 30, so the bar's x scale is 1/3.
        Assert.Equal(1f / 3f, soldier.healthBar.transform.localScale.x, 3);
        // The second 20 damage kills the soldier. setDamage returns true, counts the kill and
        // lowers the remaining units from 1 to 0.
        Assert.True(soldier.setDamage(20));
        Assert.Equal(1, killed);
        Assert.Equal(0, LMC.g_enemyUnitsRemaining);
        Assert.False(soldier.GetComponent<Collider>().enabled);
        Assert.Equal((int)ANIMSTATES.Infantry.DEATH, anim.GetInteger("State"));
        Assert.InRange(Constants.killBonus, 5, 6);
        Assert.Equal(1, Constants.kill_count_soldier);
        Assert.InRange(new LevelManager(1).calculateStageCompletionCash(), 5, 7);   // 0.5-0.7 of 10.1

        float health = player.health;
        // recycleDelay is 2, so 2.1 s later the soldier is back in the pool. A dead soldier fires
        // no more, so health is unchanged.
        StandIn.Run(2.1f);
        Assert.Equal(health, player.health);
        Assert.False(soldier.gameObject.activeSelf);
        Assert.Equal(1, ObjectPool.Count(prefab));
    }

    [Fact]
    public void PlayerDeathEndsTheGameOnceAndStopsTheFiring()
    {
        Level(LevelData.MissionType.StandAndDeliver);
        int over = 0;
        PlayerScript.OnGameOver += () => over++;
        var humv = Enemy<EnemyHUMVScript>(false).Spawn(new Vector3(0, 0, 3));
        // Spawned 3 units away, inside its stop distance of 5, so it starts firing on the first
        // frame.
        humv.onHUMVSpawnSAD(new EnemyDO { health = 50, fireDamage = 40, fireRate = 1, moveSpeed = 5, stopDistance = 5 });
        StandIn.Frame();
        Assert.True(Firing(humv));

        StandIn.Run(2.5f);
        // Three hits of 40 are enough to take 100 health down. The test expects health to stop at
        // 0, game over to be raised once and the firing to stop.
        Assert.Equal(0f, player.health);
        Assert.Equal(1, over);
        Assert.False(Firing(humv));
    }

    [Fact]
    public void PointAtoBEnemyReachingItsExitLeavesTheScene()
    {
        Level(LevelData.MissionType.PointAtoB);
        LMC.totalEnemyUnitsInScene = 3;
        int escaped = 0;
        EnemyScript.OnEnemyExit += () => escaped++;
        var exit = new GameObject("Exit").transform;
        exit.position = new Vector3(0, 0, 30);
        var tank = Enemy<EnemyTankScript>(false).Spawn(Vector3.zero);
        // The exit is 30 units away at speed 10, so the tank is still present after 2 s and gone
        // after 3 s.
        tank.onTankSpawnPAB(new EnemyDO { health = 50, moveSpeed = 10 }, exit);

        StandIn.Run(2f);
        Assert.True(tank.gameObject.activeSelf);
        StandIn.Run(1f);
        Assert.False(tank.gameObject.activeSelf);
        Assert.Equal(1, escaped);
        // Leaving through the exit raises OnEnemyExit and lowers the scene count from 3 to 2.
        Assert.Equal(2, LMC.totalEnemyUnitsInScene);
    }

    [Fact]
    public void EachKindPaysItsKillBonusAndCountsItsKill()
    {
        Level(LevelData.MissionType.StandAndDeliver);
        var data = new EnemyDO { health = 10, stopDistance = 1, recycleDelay = 5 };
        var commando = Enemy<EnemyCommandoScript>(false).Spawn(new Vector3(0, 0, 40));
        commando.onRocketSpawnSAD(data);
        var copter = Enemy<EnemyCopterScript>(false).Spawn(new Vector3(0, 20, 40));
        copter.onCopterSpawnSAD(data);
        var humv = Enemy<EnemyHUMVScript>(false).Spawn(new Vector3(10, 0, 40));
        humv.onHUMVSpawnSAD(data);
        var tank = Enemy<EnemyTankScript>(false).Spawn(new Vector3(-10, 0, 40));
        tank.onTankSpawnSAD(data);
        StandIn.Frame();

        (EnemyScript kind, int min, int max)[] kinds = { (commando, 8, 11), (copter, 17, 19), (humv, 10, 15), (tank, 10, 15) };
        foreach (var k in kinds)
        {
            // The bonus is reset before each kill, so each range measures one kind alone.
            Constants.killBonus = 0;
            Assert.True(k.kind.setDamage(10));
            Assert.InRange(Constants.killBonus, k.min, k.max);
        }
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Constants.kill_count_rocket, Constants.kill_count_copter, Constants.kill_count_copCar, Constants.kill_count_tank });
        // Tank and HUMV emit at death. The copter emits only after the 2.1 s run, by which time it
        // has dropped below y = 0.
        Assert.True(tank.particles.emit && humv.particles.emit && !copter.particles.emit);
        StandIn.Run(2.1f);
        Assert.True(copter.particles.emit);
        Assert.True(copter.transform.position.y < 0f);
    }

    [Fact]
    public void LevelManagersSizeAndHandOutTheWaves()
    {
        var at10 = new AsLevelManager(10);
        // At level 10 the four kinds come in counts of 6, 3, 2 and 2, which sum to the 13 total.
        Assert.Equal(new[] { 6, 3, 2, 2 }, Enumerable.Range(0, 4).Select(at10.getEnemyCount));
        Assert.Equal(13, at10.getTotalEnemies());
        Assert.Equal(56.7f, at10.getEnemyHealth(1), 3);
        Assert.True(at10.IsBossLevel());
        Assert.Equal(2400f, at10.getBossHealth());
        Assert.Equal(8, at10.calculateStagebonus(70));
        // Exactly 13 draws hand out each kind as often as its count. The 14th draw returns -1.
        var ids = Enumerable.Range(0, 13).Select(_ => at10.generateEnemyId()).ToList();
        Assert.Equal(new[] { 6, 3, 2, 2 }, Enumerable.Range(0, 4).Select(t => ids.Count(i => i == t)));
        Assert.Equal(-1, at10.generateEnemyId());
        // Level 1 has no enemies of kind 1, so its count reads -1.
        Assert.Equal(-1, new AsLevelManager(1).getEnemyCount(1));

        var data = new LevelData { enemyCount = new[] { 2, 1 }, enemyData = new[] { new EnemyDO(), new EnemyDO() } };
        var sad = new SADLevelManager(data);
        // enemyCount {2, 1} yields kind 0 twice and kind 1 once, in some order. Once they are used
        // up, 404 is returned.
        Assert.Equal(new[] { 0, 0, 1 }, Enumerable.Range(0, 3).Select(_ => sad.generateSADEnemyId()).OrderBy(i => i));
        Assert.Equal(404, sad.generateSADEnemyId());
        var pab = new SADLevelManager(data);
        var round = Enumerable.Range(0, 3).Select(_ => pab.generatePABEnemyId()).ToList();
        // PAB ids repeat in the same order every three draws.
        Assert.Equal(round, Enumerable.Range(0, 3).Select(_ => pab.generatePABEnemyId()));

        var lm = new LevelManager(1);
        Assert.Equal(31, lm.getCurrentLevelTotalEnemies());
        Assert.Equal(10.1f, lm.getEnemyHealth(1), 3);
        // Level 1 hands out kind 1 twenty-one times, then returns -1.
        Assert.All(Enumerable.Range(0, 21).Select(_ => lm.generateEnemySpawnId()), r => Assert.Equal(1, r));
        Assert.Equal(-1, lm.generateEnemySpawnId());
        // Loading the next level from level 10 leaves the saved level number at 10.
        new LevelManager(10).loadNextLevel();
        Assert.Equal(10, PreferenceManager.getLevelNumber());
    }

    [Fact]
    public void LevelSwitchPlacesThePlayerStartsTheClockAndContinueRestoresControl()
    {
        LMC.isTestMode = true;
        player = Make<PlayerScript>("Player", "Player");
        player.timer = Make<Timer>();
        player.controlScript = Make<MouseLook>();
        var go = new GameObject("Switch");
        go.SetActive(false);
        var sw = go.AddComponent<LevelSwitchHandler>();
        sw.player = player;
        sw.lvlData = new LevelData { SADLevelPosition = 1 };
        sw.SADstartingPos = new[] { new GameObject("P0").transform, new GameObject("P1").transform };
        sw.SADstartingPos[1].position = new Vector3(5, 0, 5);
        sw.SADstartingPos[1].eulerAngles = new Vector3(0, 90, 0);
        go.SetActive(true);
        StandIn.Frame();
        // The switch's first frame publishes its level data as LMC.currentLevelData.
        Assert.Same(sw.lvlData, LMC.currentLevelData);

        // SADLevelPosition 1 picks the second marker, so the player takes its position and its
        // 90-degree heading.
        sw.setStartingPosition();
        Assert.Equal(new Vector3(5, 0, 5), player.transform.position);
        Assert.Equal(90f, player.transform.eulerAngles.y, 3);
        sw.startMovement();
        Assert.True(Field<System.Diagnostics.Stopwatch>(player.timer, "stopwatch").IsRunning);

        player.controlScript.enabled = false;
        Constants.killBonus = 7;
        var result = new GameObject("Result");
        result.SetActive(false);
        var screen = result.AddComponent<LevelCompleteFailScript>();
        screen.medalParent = new GameObject("Medal");
        // OnNext gives control back, hides the used start marker and clears the kill bonus.
        screen.OnNext();
        Assert.True(player.controlScript.enabled);
        Assert.False(sw.SADstartingPos[1].gameObject.activeSelf);
        Assert.Equal(0, Constants.killBonus);

        Make<LevelDataLoader>().ep1 = new[] { new LevelData(), sw.lvlData };
        Application.LoadLevel("Next");
        StandIn.Frame();
        Assert.Same(sw.lvlData, LevelDataLoader.Instance.getLevelData(3, 1));   // any episode reads ep1
    }

    // An aircraft with its cannon, as the level spawns it.
    static GenericMovementScript Aircraft(GenericMovementScript.MovementType movement, Vector3 at, int damage, float speed)
    {
        var go = new GameObject(movement.ToString());
        go.SetActive(false);
        go.transform.position = at;
        var cannon = go.AddComponent<GenericCannonScript>();
        cannon.Muzzle = new GameObject("Muzzle");
        cannon.damage = damage;
        // With fireRate 0.5 and planeMgShots 3, a plane pass lands three 5-damage shots, taking
        // 100 down to 85.
        cannon.fireRate = 0.5f;
        cannon.planeMgShots = 3;
        var move = go.AddComponent<GenericMovementScript>();
        move.cannon = cannon;
        move.Movement = movement;
        move.movementSpeed = speed;
        go.SetActive(true);
        return move;
    }

    [Fact]
    public void PlaneStrafesItsShotsAndCopterCirclesFiringUntilThePlayerDies()
    {
        player = Make<PlayerScript>("Player", "Player");
        var plane = Aircraft(GenericMovementScript.MovementType.Straight, new Vector3(0, 0, 300), 5, 100f);
        plane.startMovement();
        // The plane starts 300 units out at speed 100. No shot lands in the first 2 s, and all
        // three have landed by 5 s.
        StandIn.Run(2f);
        Assert.Equal(100f, player.health);
        StandIn.Run(3f);
        Assert.Equal(85f, player.health);

        var copter = Aircraft(GenericMovementScript.MovementType.Helicopter_Circle, new Vector3(0, 0, 100), 10, 20f);
        copter.isCopter = true;
        copter.copterStopDistance = 20f;
        copter.circleSpeed = 90f;
        copter.startMovement();
        // The copter starts 100 units out at speed 20 and stops at 20, which takes 80 / 20 = 4 s.
        // Health is unchanged at 3.5 s and lower after 4.5 s.
        StandIn.Run(3.5f);
        Assert.Equal(85f, player.health);
        StandIn.Run(1f);
        Assert.True(player.health < 85f);
        Vector3 at = copter.transform.position;
        StandIn.Run(5f);
        Assert.True(player.isPlayerDead());
        Assert.Equal(20f, copter.transform.position.magnitude, 0);   // circling at its stop distance
        // It keeps circling at 90 degrees per second, moving more than 5 units over the 5 s run.
        Assert.True(Vector3.Distance(at, copter.transform.position) > 5f);
    }

    [Fact]
    public void F22HoldsTheEndOfItsPathFrameByFrame()
    {
        var jet = new GameObject("F22");
        jet.SetActive(false);
        var f22 = jet.AddComponent<F22Script>();
        f22.WayPoints = Enumerable.Range(0, 3).Select(i => new GameObject("W" + i).transform).ToArray();
        f22.WayPoints[2].position = new Vector3(0, 0, 40);
        jet.SetActive(true);
        StandIn.Frame();
        // After one frame the jet sits on the last waypoint. Moving that waypoint moves the jet
        // with it on the next frame.
        Assert.Equal(new Vector3(0, 0, 40), jet.transform.position);
        f22.WayPoints[2].position = new Vector3(10, 0, 40);
        StandIn.Frame();
        Assert.Equal(new Vector3(10, 0, 40), jet.transform.position);
    }

    static T Asset<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // Made an asset so pools can clone it. Component fields are then set on the asset itself.
        StandIn.MakeAsset(go);
        return go.AddComponent<T>();
    }

    [Fact]
    public void PoolsLendSplatsShellsAndFireEffectsAndTakeThemBack()
    {
        var go = new GameObject("Pools");
        go.SetActive(false);
        var pools = go.AddComponent<PoolHandler>();
        pools.bslpatPrefab = Asset<BloodSplatScript>();
        pools.bslpatPrefab.recycleTime = 1f;
        pools.bulletPrefab = Asset<DestroyBullet>();
        pools.fireEffectPrefab = Asset<FireEffectParticleScript>();
        pools.fireEffectPrefab.recycleTime = 1f;
        pools.fireEffectPrefab.movementSpeed = 10f;
        pools.fireEffectPrefab.currentMaterial = Resources.Load<Material>("Fire");
        pools.fireEffectPrefab.fireTextures = new Texture[] { Resources.Load<Texture2D>("F0"), Resources.Load<Texture2D>("F1") };
        go.SetActive(true);
        Component[] prefabs = { pools.bslpatPrefab, pools.bulletPrefab, pools.fireEffectPrefab };
        // On activation PoolHandler fills each of the three pools with 5 copies.
        Assert.All(prefabs, p => Assert.Equal(5, ObjectPool.Count(p)));

        pools.showSplat(Vector3.zero);
        pools.spawnShell(Vector3.zero);
        // Texture index 1 is copied to the shared material, so its mainTexture becomes
        // fireTextures[1].
        pools.spawnFireEffect(Vector3.zero, new Vector3(0, 90, 0), 1);
        Assert.All(prefabs, p => Assert.Equal(4, ObjectPool.Count(p)));
        Assert.Same(pools.fireEffectPrefab.fireTextures[1], pools.fireEffectPrefab.currentMaterial.mainTexture);
        StandIn.Run(0.5f);
        var flame = Object.FindObjectOfType<FireEffectParticleScript>();
        // A 90-degree yaw sends the flame along +x at speed 10, about 5 units after 0.5 s.
        Assert.True(flame.transform.position.x > 4f);
        StandIn.Run(0.7f);
        // With recycleTime 1, by 1.2 s the splat, shell and flame are all back, and each pool
        // counts 5 again.
        Assert.All(prefabs, p => Assert.Equal(5, ObjectPool.Count(p)));
    }

    [Fact]
    public void TurretTurnsToThePointerAndFiresPooledBulletsThatBlowUp()
    {
        var cam = Make<Camera>("Cam", "MainCamera");
        cam.transform.position = new Vector3(0, 10, 0);
        // The camera looks straight down from 10 units up. The mouse at the right edge of the
        // screen points along +x, so the turret yaws to 90.
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        var bullet = Asset<Bullet>();
        bullet.explosionPrefab = StandIn.MakeAsset(new GameObject("Boom")).transform;
        var turret = Make<Turret>();
        turret.bulletPrefab = bullet;
        turret.gun = turret.transform;
        StandIn.MousePosition(new Vector3(1280, 360, 0));
        StandIn.Run(1f);
        Assert.Equal(90f, turret.transform.eulerAngles.y, 0);

        StandIn.Mouse(0, true);
        StandIn.Frame();
        var shot = Object.FindObjectOfType<Bullet>();
        StandIn.Run(1f);
        Assert.True(shot.transform.position.x > 15f);
        StandIn.Run(1.1f);
        // By 2.1 s the bullet has gone back to its pool and has left a Boom clone behind.
        Assert.False(shot.gameObject.activeSelf);
        Assert.Equal(1, ObjectPool.Count(bullet));
        Assert.NotNull(GameObject.Find("Boom(Clone)"));

        var look = Make<SimpleSmoothMouseLook>();
        look.bulletPrefab = bullet;
        StandIn.Run(1.2f);
        // With the button still held, SimpleSmoothMouseLook keeps firing, and three bullets are
        // live after 1.2 s.
        Assert.Equal(3, Object.FindObjectsOfType<Bullet>().Length);

        var aim = Make<AimScript>();
        StandIn.Mouse(0, false); StandIn.Frame();
        StandIn.MousePosition(new Vector3(600, 300, 0));
        // A fresh press sets the reference point without rotating. Moving 10 px left then pitches
        // the aim by 10 degrees.
        StandIn.Mouse(0, true); StandIn.Frame();
        Assert.Equal(Vector3.zero, aim.transform.eulerAngles);
        StandIn.MousePosition(new Vector3(590, 300, 0)); StandIn.Frame();
        Assert.Equal(10f, aim.transform.eulerAngles.x, 3);
    }
}

// Player weapons: the gun from a level on, a click that fires at an enemy or an office worker,
// the flamethrower, the strangle along a bezier and the recoil tweens.
using UnityEngine;
using Xunit;

/// <summary>
/// Runs player weapons through whole frames and checks what each leaves behind: a gun switched on
/// by level, clicks that hurt and alert an enemy or kill an office worker, a reload after the
/// fourth shot, a flamethrower that keeps burning after a click, the strangle that walks the player
/// to an enemy's kill position, and the gun recoil and clip tweens. GunPlayer and KillRange build
/// the scenes the tests start from. ClickAt turns a world point into a mouse press and release. The
/// fields carry objects from the helpers into the test that called them.
/// </summary>
public class WeaponTests : GameTest
{
    GameObject player, gun, knife, attackButton;
    GunFire gunFire;
    PlayerFiring firing;
    LineRenderer shotLine;
    AudioSource gunSound, reloadSound;

    // The escape player as the gun levels hold it: GunFire and PlayerFiring off until GunEnable.
    void GunPlayer()
    {
        // ClickAt reads Camera.main, so this camera must carry the MainCamera tag. Placed at
        // (0,10,-10) and looking at the origin, it projects the nearby actors onto the screen.
        var cam = Make<Camera>("Camera", "MainCamera");
        cam.transform.position = new Vector3(0, 10, -10);
        cam.transform.LookAt(Vector3.zero);
        gunSound = Actors.Sound("GunSound");
        reloadSound = Actors.Sound("ReloadSound");

        player = Actors.Player(Vector3.zero);
        player.SetActive(false);
        gun = new GameObject("Gun"); gun.SetActive(false);
        knife = new GameObject("Knife");
        attackButton = new GameObject("AttackButton");
        var tip = new GameObject("GunTip");
        tip.transform.SetParent(player.transform);
        shotLine = tip.AddComponent<LineRenderer>();
        tip.AddComponent<PlayerShooting>();
        var escape = player.AddComponent<StickManEscape>();
        escape.knife = knife; escape.AttackButton = attackButton;
        gunFire = player.AddComponent<GunFire>();
        // Both gun modules start off, so any later change to them can only come from GunEnable.
        gunFire.Gun = gun; gunFire.enabled = false;
        firing = player.AddComponent<PlayerFiring>();
        firing.enabled = false;
        player.SetActive(true);

        Constants.Selected_Level = 6;
        var enable = Make<GunEnable>();
        enable.MinimumGunLevel = 5;
        enable.GunModule = gunFire;
        StandIn.Frame();
    }

    /// <summary>
    /// The press and the release each get a 0.02 s frame of their own, so a script that checks the
    /// button state each frame sees both.
    /// </summary>
    static void ClickAt(Vector3 world)
    {
        StandIn.MousePosition(Camera.main.WorldToScreenPoint(world));
        StandIn.Mouse(0, true); StandIn.Frame(0.02f);
        StandIn.Mouse(0, false); StandIn.Frame(0.02f);
    }

    [Fact]
    public void ClickOnEnemyFiresTheGunFromItsLevelOn()
    {
        GunPlayer();
        var enemy = Actors.Enemy(new Vector3(0, 0, 5));
        StandIn.Frame();

        Assert.True(gunFire.enabled && firing.enabled && gun.activeSelf);
        Assert.False(knife.activeSelf || attackButton.activeSelf);

        ClickAt(enemy.transform.position + Vector3.up);
        StandIn.Run(0.2f);

        // Enemies start at 100 health, so one shot is expected to take 5.
        Assert.Equal(95f, enemy.GetComponent<HealthController>().health);
        var ai = enemy.GetComponent<AIController>();
        Assert.True(ai.isAlert, "alert"); Assert.True(ai.isNeedToChase, "chase");
        Assert.Equal(7f, ai.AttackThreshold);
        Assert.True(gunSound.isPlaying);
        Assert.Equal(enemy.transform.position, shotLine.GetPosition(1));

        // Four more clicks take health from 95 to 75, 5 each. Every click must count, even when
        // its frame runs no physics step.
        for (int i = 0; i < 4; i++)   // clicks at 120 fps: most frames run no physics step
        {
            StandIn.Mouse(0, true); StandIn.Frame(1f / 120);
            StandIn.Mouse(0, false); StandIn.Frame(1f / 120);
        }
        Assert.Equal(75f, enemy.GetComponent<HealthController>().health);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void ReloadSoundsAfterTheFourthShotDeadTargetsAreIgnoredAndWorkersDieOutright()
    {
        GunPlayer();
        var enemy = Actors.Enemy(new Vector3(0, 0, 5));
        var worker = new GameObject("Worker");
        worker.tag = "OfficeWorker";
        worker.transform.position = new Vector3(3, 0, 5);
        worker.AddComponent<BoxCollider>();
        worker.AddComponent<Animator>();
        var civilian = worker.AddComponent<randoCivillianMovement>();
        StandIn.Frame();

        // Shots spaced 0.4 s apart: only the fourth starts the reload sound, and 4 × 5 = 20 takes
        // the enemy to 80.
        for (int shot = 1; shot <= 4; shot++)
        {
            gunFire.OnGunFired(enemy, false);
            StandIn.Run(0.4f);
            Assert.Equal(shot == 4, reloadSound.isPlaying);
        }
        Assert.Equal(80f, enemy.GetComponent<HealthController>().health);

        ClickAt(worker.transform.position);
        Assert.False(civilian.is_alive);
        Assert.Equal(2, worker.GetComponent<Animator>().GetInteger("State"));

        // This enemy starts with 0 health.
        var dead = Actors.Enemy(new Vector3(-3, 0, 5), 0f);
        gunSound.Stop();
        gunFire.OnGunFired(dead, false);
        gunFire.OnGunFired(worker, true);
        Assert.False(gunSound.isPlaying);
    }

    [Fact]
    public void FlamethrowerBurnsWhileClickingAndStopsTwoSecondsAfter()
    {
        GunPlayer();
        // GunFire is switched off so that only FlameThrow reacts to the click.
        gunFire.enabled = false;
        var flame = new GameObject("Flame").AddComponent<ParticleSystem>();
        flame.enableEmission = false;
        var thrower = flame.gameObject.AddComponent<FlameThrower>();
        thrower.Flame = flame;
        player.AddComponent<FlameThrow>()._FlameThrower = thrower;
        // An enemy straight along +x means turning to face it gives the player a yaw of 90
        // degrees.
        var enemy = Actors.Enemy(new Vector3(5, 0, 0));
        StandIn.Frame();

        ClickAt(enemy.transform.position + Vector3.up);
        Assert.True(flame.enableEmission);
        Assert.Equal(90f, player.transform.eulerAngles.y, 1);
        // Burning still at 1.5 s and out at 2.5 s puts the stop between those times, around two
        // seconds.
        StandIn.Run(1.5f);
        Assert.True(flame.enableEmission);
        StandIn.Run(1f);
        Assert.False(flame.enableEmission);
    }

    // The player with its kill range, and an enemy 1.5 ahead whose kill position is 0.6 before it.
    KillEnemyRange KillRange(out GameObject enemy, out Transform killAt)
    {
        // A trigger of radius 2 around the origin holds the enemy at z 1.5. Its kill position sits
        // at z 0.9 (1.5 − 0.6) while the enemy is unturned.
        player = Actors.Player(Vector3.zero);
        var range = player.AddComponent<KillEnemyRange>();
        range.player = player;
        var sphere = player.AddComponent<SphereCollider>();
        sphere.isTrigger = true; sphere.radius = 2f;
        enemy = Actors.Enemy(new Vector3(0, 0, 1.5f));
        killAt = new GameObject("KillPosition").transform;
        killAt.SetParent(enemy.transform);
        killAt.localPosition = new Vector3(0, 0, -0.6f);
        enemy.GetComponent<AIController>().KillPosition = killAt;
        return range;
    }

    [Fact]
    public void StrangleWalksThePlayerToTheKillPositionAndKillsTheEnemyInRange()
    {
        var range = KillRange(out var enemy, out var killAt);

        // This call comes before any physics step, while no enemy is in range yet.
        range.KillEnemy(KillEnemyRange.STABBED);
        // The 0.02 s steps let the trigger register the enemy, so EnemyInKillRange is set.
        StandIn.Run(0.1f, 0.02f);
        Assert.Same(enemy, range.EnemyInKillRange);
        range.KillEnemy(KillEnemyRange.STABBED);
        range.KillEnemy(KillEnemyRange.STRANGLED);
        // After 1 s the enemy is still at 100. The strangle only finishes within the next 1.1 s,
        // once the player reaches killAt.
        StandIn.Run(1f);
        Assert.Equal(100f, enemy.GetComponent<HealthController>().health);
        StandIn.Run(1.1f);

        Assert.True(Vector3.Distance(killAt.position, player.transform.position) < 0.01f);
        Assert.Equal(0f, enemy.GetComponent<HealthController>().health);
        Assert.Equal(2, enemy.GetComponent<HealthController>().DeathType);
        Assert.Null(range.EnemyInKillRange);
    }

    [Fact]
    public void StrangleKillsTheEnemyItMovesToThoughAnotherComesIntoRange()
    {
        var range = KillRange(out var enemy, out _);
        // The strangle must finish on its first target, so the other enemy stays at 100.
        var other = Actors.Enemy(new Vector3(0, 0, 3.2f));   // in range once the player nears the kill position
        StandIn.Run(0.1f);

        range.KillEnemy(KillEnemyRange.STRANGLED);
        StandIn.Run(2.1f);
        Assert.Equal(0f, enemy.GetComponent<HealthController>().health);
        Assert.Equal(100f, other.GetComponent<HealthController>().health);
    }

    [Fact]
    public void GunRecoilReturnsToRestAndSpecialGunStartsInItsStopClip()
    {
        var anims = Make<GunAnimScript>();
        anims.Gun2Parent = new GameObject("Gun2");
        anims.Gun2Parent.transform.localPosition = new Vector3(0, 0, 1.9f);
        // The recoil pushes z from 1.9 to 1.85 by 0.13 s and returns it to 1.9 by 0.33 s.
        anims.Gun2Call();
        StandIn.Run(0.13f);
        Assert.Equal(1.85f, anims.Gun2Parent.transform.localPosition.z, 3);
        StandIn.Run(0.2f);
        Assert.Equal(1.9f, anims.Gun2Parent.transform.localPosition.z, 3);

        var special = SpecialGun("stop");
        Assert.True(special.anim.IsPlaying("stop"));
        special.playAnim(SpecialGunAnimScript.GunState.Reload);
        Assert.True(special.anim.IsPlaying("reload"));
        // A stop clip named "None" is expected to leave the animation idle.
        Assert.False(SpecialGun("None").anim.IsPlaying("None"));
    }

    static SpecialGunAnimScript SpecialGun(string stopClip)
    {
        var go = new GameObject("Minigun");
        // The object is inactive while its fields are set, so its enable-time code sees the clip
        // names.
        go.SetActive(false);
        var special = go.AddComponent<SpecialGunAnimScript>();
        special.anim = go.AddComponent<Animation>();
        special.fire_clip_name = "fire"; special.stop_clip_name = stopClip; special.reload_clip_name = "reload";
        go.SetActive(true);
        return special;
    }
}

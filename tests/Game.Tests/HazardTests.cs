// Hazards: flames, fire, spikes, lava, lasers and moving tiles acting on the player.
using UnityEngine;
using Xunit;

// What hazards, transitions, companions and hints reach: the player ("Fireman"), the "Scream"
// sound, the HUD with the fields its hit, game-over and level-complete paths use; trigger boxes.
static class Level
{
    /// <summary>
    /// Builds the tagged player with the components hazards touch, plus a separate "Scream" sound
    /// object on each call.
    /// </summary>
    public static HealthController Player(Vector3 at, float health = 100)
    {
        var go = new GameObject("Player") { tag = Constants.TANK3D_TAG_PLAYER };
        go.transform.position = at;
        go.AddComponent<CharacterController>();
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Controller3DExample>();
        var hp = go.AddComponent<HealthController>();
        hp.health = health;
        new GameObject("Scream") { tag = "Scream" }.AddComponent<AudioSource>();
        return hp;
    }

    public static HudScript Hud(GameObject player)
    {
        // The HUD is found by its "Hud" tag; the empty position arrays give its tweens nothing to
        // move to.
        var hud = new GameObject("Hud") { tag = "Hud" }.AddComponent<HudScript>();
        hud.healthBar = new GameObject("HealthBar").AddComponent<tk2dUIProgressBar>();
        hud.txtCash = new GameObject("Cash").AddComponent<TextMesh>();
        hud.hudItems = new GameObject("HudItems");
        hud.MissionScreen = new GameObject("Mission").AddComponent<AnimateTweenUsingPositionArray>();
        hud.MissionScreen.positionTarget = new Vector3[0];
        hud.levelFailComplete = new GameObject("Result").AddComponent<AnimateTweenUsingPositionArray>().gameObject;
        hud.levelFailComplete.GetComponent<AnimateTweenUsingPositionArray>().positionTarget = new Vector3[0];
        // The result screen starts hidden, so game-over and level-complete can show it.
        hud.levelFailComplete.SetActive(false);
        hud.playerWin = new GameObject("Win").AddComponent<AudioSource>();
        hud.playerLoose = new GameObject("Loose").AddComponent<AudioSource>();
        hud.player = player;
        return hud;
    }

    /// <summary>
    /// A cube of the given edge length, a trigger unless asked otherwise.
    /// </summary>
    public static GameObject Box(Vector3 at, float size = 1, string tag = null, bool trigger = true)
    {
        var go = new GameObject("Box");
        if (tag != null) go.tag = tag;
        go.transform.position = at;
        var box = go.AddComponent<BoxCollider>();
        box.size = Vector3.one * size; box.isTrigger = trigger;
        return go;
    }
}

public class HazardTests : GameTest
{
    static fire_collision Fire(Vector3 at, float sparkles = 10, float glow = 10)
    {
        // A 2-unit trigger box whose own particle system emits 50; the sparkle and glow rates are
        // set by the caller.
        var fire = Level.Box(at, 2);
        fire.AddComponent<ParticleSystem>().emissionRate = 50;
        var script = fire.AddComponent<fire_collision>();
        script.sparkles = new GameObject("Sparkles"); script.sparkles.AddComponent<ParticleSystem>().emissionRate = sparkles;
        script.Glow = new GameObject("Glow"); script.Glow.AddComponent<ParticleSystem>().emissionRate = glow;
        return script;
    }

    [Fact]
    public void FlameBurnsPlayerInRangeTwentyEveryFifthSecondOnlyWhileLit()
    {
        // With 1000 health, the player survives the whole test, so every hit shows in the count.
        var player = Level.Player(Vector3.zero, 1000);
        var hud = Level.Hud(player.gameObject);
        var flame = Level.Box(Vector3.zero, 2);
        var particles = flame.AddComponent<ParticleSystem>();
        var head = flame.AddComponent<dragon_head>();
        head.flame_in_time = 1.1f; head.flame_out_time = 1f; head.damage_cost = 2;

        StandIn.Run(0.5f, 0.02f);
        // Two hits of 20 by 0.5 s, at 0.2 and 0.4 s: 1000 - 40 = 960.
        Assert.Equal(960, player.health);          // hits at 0.2 and 0.4 s
        Assert.True(particles.isPlaying);
        // The bar value is 0.04 after losing 40 of 1000.
        Assert.Equal(1 - 0.96f, hud.healthBar.Value, 3);

        StandIn.Run(1f, 0.02f);
        float afterFlame = player.health;
        Assert.False(particles.isPlaying);
        // After the 1.1 s lit time, both the particles and the collider are off, so nothing can
        // burn.
        Assert.False(flame.GetComponent<BoxCollider>().enabled);
        StandIn.Run(0.5f, 0.02f);
        Assert.Equal(afterFlame, player.health);   // out: no burning

        StandIn.Run(0.5f, 0.02f);                  // lit again at 2.12 s: a new entry
        Assert.True(particles.isPlaying);
        // Relighting counts as a new entry, so the first 20 lands within the next 0.5 s.
        Assert.Equal(afterFlame - 20, player.health);
    }

    [Fact]
    public void SprayShrinksFireStepByStepAndPutsItOutWithSparklesAndGlow()
    {
        var script = Fire(Vector3.zero, 100, 10);
        var fire = script.gameObject;
        var spray = Level.Box(new Vector3(10, 0, 0), 1, "waterSpray");
        // A kinematic rigidbody on the spray lets the two trigger colliders report contact to each
        // other.
        spray.AddComponent<Rigidbody>().isKinematic = true;
        StandIn.Frame(0.1f);

        spray.transform.position = Vector3.zero;
        StandIn.Run(4.5f, 0.1f);                   // steps at 0, 1, 2, 3 and 4 s
        // Each step removes a twenty-fifth of each starting rate: the fire 2 (50 to 40 over five
        // steps), the sparkles 4 (100 to 80) and the glow 0.4 (10 to 8).
        Assert.Equal(40, fire.particleSystem.emissionRate, 3);
        Assert.Equal(80, script.sparkles.particleSystem.emissionRate, 3);
        Assert.Equal(8, script.Glow.particleSystem.emissionRate, 3);

        spray.transform.position = new Vector3(10, 0, 0);
        StandIn.Run(3f, 0.1f);
        Assert.Equal(40, fire.particleSystem.emissionRate, 3);   // only while the spray is inside

        spray.transform.position = Vector3.zero;   // in, out and back within 1 s: one timer
        StandIn.Frame(0.1f);
        spray.transform.position = new Vector3(10, 0, 0);
        StandIn.Run(0.4f, 0.1f);
        spray.transform.position = Vector3.zero;
        StandIn.Run(0.7f, 0.1f);
        Assert.Equal(36, fire.particleSystem.emissionRate, 3);
        StandIn.Run(19.5f, 0.1f);                  // 20 steps since the return: the 25th empties all three
        // The fire object has been destroyed, so Unity's null comparison is true, and
        // Constants.isFire has been set.
        Assert.True(fire == null);
        Assert.True(Constants.isFire);
        Assert.Equal(0, script.sparkles.particleSystem.emissionRate, 3);
        Assert.Equal(0, script.Glow.particleSystem.emissionRate, 3);
    }

    [Fact]
    public void FireHurtsPlayerOnEntryThenEveryTwoSecondsWhileInside()
    {
        var fire = Fire(new Vector3(10, 0, 0));
        fire.set_damage = 10;
        var player = Level.Player(Vector3.zero);
        Level.Hud(player.gameObject);
        StandIn.Frame(0.1f);

        fire.transform.position = Vector3.zero;
        StandIn.Run(5f, 0.1f);                     // a 5 s stay hits at 0, 2 and 4 s
        // Hits of 10 at 0, 2 and 4 s: 100 - 30 = 70.
        Assert.Equal(70, player.health);
        fire.transform.position = new Vector3(10, 0, 0);
        StandIn.Run(4f, 0.1f);
        Assert.Equal(70, player.health);

        fire.transform.position = Vector3.zero;    // in, out and back within 2 s: one timer
        StandIn.Run(1f, 0.1f);
        fire.transform.position = new Vector3(10, 0, 0);
        StandIn.Run(0.5f, 0.1f);
        fire.transform.position = Vector3.zero;
        StandIn.Run(1.5f, 0.1f);
        // Re-entry within 2 s reuses the running timer, so 3 s brings two hits, not three: 70 - 20
        // = 50.
        Assert.Equal(50, player.health);
    }

    [Fact]
    public void SpikesHurtOncePerRiseThroughThePlayer()
    {
        var player = Level.Player(new Vector3(0, 1, 0));
        Level.Hud(player.gameObject);
        var spikes = Level.Box(Vector3.zero).AddComponent<spike_tiles>();
        // The spikes move between y -2 and 0, taking 2 s each way, and hurt for 15.
        spikes.tween_value_down = -2; spikes.tween_value_up = 0;
        spikes.down_time = 2; spikes.up_time = 2; spikes.damage_cost = 15;

        StandIn.Run(1.5f, 0.05f);                  // hit at start, then sunk out of reach
        // One hit at the start; by 1.5 s the spikes have sunk to -2 and cannot reach the player.
        Assert.Equal(85, player.health);
        Assert.Equal(-2, spikes.transform.localPosition.y, 3);
        StandIn.Run(2f, 0.05f);                    // risen again at 2-3 s: one more hit
        Assert.Equal(70, player.health);
        Assert.Equal(0, spikes.transform.localPosition.y, 3);
        // Staying on spikes that are already raised adds no hits; only a rise through the player
        // counts.
        StandIn.Run(1f, 0.05f);                    // standing on the raised spikes: no more
        Assert.Equal(70, player.health);
    }

    [Fact]
    public void LavaColliderComesOnAfterOneSecondOnlyOnItsLevel()
    {
        Constants.Selected_Level = 7;
        var ours = Level.Box(Vector3.zero); ours.collider.enabled = false;
        // Only the component whose level matches Constants.Selected_Level (7) turns its collider
        // on; the one for level 8 never does.
        ours.AddComponent<lavaActivatn>().level = 7;
        var other = Level.Box(Vector3.zero); other.collider.enabled = false;
        other.AddComponent<lavaActivatn>().level = 8;

        StandIn.Run(0.9f, 0.1f);
        Assert.False(ours.collider.enabled);
        StandIn.Run(0.2f, 0.1f);
        Assert.True(ours.collider.enabled);
        Assert.False(other.collider.enabled);
    }

    [Fact]
    public void LaserShowsForOnTimeAndHidesForOffTimeWithItsCollider()
    {
        var laser = Level.Box(Vector3.zero);
        var beam = laser.AddComponent<MeshRenderer>();
        var blink = laser.AddComponent<DoneLaserBlinking>();
        // The laser is on for 1 s and off for 0.5 s, a 1.5 s cycle: on at 0.8 s, off at 1.2 s, and
        // on again at 1.8 s.
        blink.onTime = 1; blink.offTime = 0.5f;

        StandIn.Run(0.8f, 0.1f);
        Assert.True(beam.enabled && laser.collider.enabled);
        StandIn.Run(0.4f, 0.1f);
        Assert.False(beam.enabled || laser.collider.enabled);
        StandIn.Run(0.6f, 0.1f);
        Assert.True(beam.enabled && laser.collider.enabled);
    }

    [Fact]
    public void TilesFloatFromStartButOnLevelTwoOnlyOnceThePlayerSteps()
    {
        Constants.Selected_Level = 3;
        var misc = Level.Box(Vector3.zero).AddComponent<TileMovement>();
        // A free-floating tile that moves along x towards value 4 at speed 2: it is at x 2 after 1
        // s, at 4 after 2 s, and back at 2 after 3 s.
        misc.is_floating = true; misc.Xaxis = true; misc.value = 4; misc.is_misc = true; misc.floating_speed = 2;
        StandIn.Run(1f, 0.1f);
        Assert.Equal(2, misc.transform.localPosition.x, 2);
        StandIn.Run(2f, 0.1f);                     // ping-pong: back at 2 after 3 s
        Assert.Equal(2, misc.transform.localPosition.x, 2);

        Constants.Selected_Level = 2;
        var tile = Level.Box(new Vector3(0, 0, 50)).AddComponent<TileMovement>();
        // On level 2 this tile waits at z 50 until the player stands on it, then heads for z 55.
        tile.is_floating = true; tile.value = 55;
        var player = Level.Player(new Vector3(0, 0, 20));
        StandIn.Run(1f, 0.1f);
        Assert.Equal(50, tile.transform.localPosition.z, 3);
        player.transform.position = new Vector3(0, 0, 50);
        StandIn.Frame(0.1f);
        Time.timeScale = 0;                        // estimated time: it moves while paused too
        StandIn.Run(4.9f, 0.1f);
        // About 5 s after the step, the tile is halfway from 50 to 55, even though the time scale
        // is 0.
        Assert.Equal(52.5f, tile.transform.localPosition.z, 2);
    }
}

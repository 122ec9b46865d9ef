// In-level transitions and scenery switches: teleport with fade, tunnel, ladder, switches on
// triggers, rain and snow, checkpoint rewards.
using UnityEngine;
using Xunit;

/// <summary>
/// Trigger-driven level scripts, each tested by moving the player (or another object) into a box
/// collider and running StandIn time in 0.1 s steps.
/// </summary>
public class TransitionTests : GameTest
{
    [Fact]
    public void PortalFadesAndMovesPlayerAndFamilyToTheOtherPoint()
    {
        var fade = Make<CameraFade>();
        var player = Level.Player(Vector3.zero);
        // The family object is moved with the player but keeps its own 30 degree yaw.
        var family = new GameObject("Family") { tag = Constants.TANK3D_TAG_FAMILY };
        family.transform.eulerAngles = new Vector3(0, 30, 0);
        var other = Level.Box(new Vector3(50, 0, 0), 2);
        // The destination is turned 90 degrees, and the player is expected to take that yaw on
        // arrival.
        other.transform.eulerAngles = new Vector3(0, 90, 0);
        var portal = Level.Box(new Vector3(0, 0, 10), 2).AddComponent<fadeToOtherPosition>();
        portal.other_point = other;
        // A first frame registers the colliders before the player is moved into the portal at z
        // 10.
        StandIn.Frame(0.1f);

        player.transform.position = new Vector3(0, 0, 10);
        StandIn.Run(0.5f, 0.1f);
        Assert.True(Constants.is_in_collider);
        Assert.Equal(1, fade.m_TargetScreenOverlayColor.a);
        // Half a second into a fade of about 2 s to black, the overlay alpha is expected near
        // 0.25.
        Assert.InRange(fade.m_CurrentScreenOverlayColor.a, 0.15f, 0.35f);   // 2 s fade to black

        StandIn.Run(0.7f, 0.1f);                    // 1 s in: moved, overlay cleared
        Assert.Equal(new Vector3(50, 0, 0), player.transform.position);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(new Vector3(50, 0, 0), family.transform.position);
        Assert.Equal(30, family.transform.eulerAngles.y, 3);
        Assert.Equal(0, fade.m_CurrentScreenOverlayColor.a);
        Assert.Equal(0, fade.m_TargetScreenOverlayColor.a);
        // The destination's collider is off right after the move, and 10 s later it is on again.
        Assert.False(other.collider.enabled);
        Assert.False(Constants.is_in_collider);     // left the portal
        StandIn.Run(10f, 0.1f);                    // back on 10 s after the move
        Assert.True(other.collider.enabled);
    }

    [Fact]
    public void TunnelShiftsThePlayersRigBehindAFadeAndGivesTheAgentBack()
    {
        // The tunnel finds its sound through the "FadeSound" tag and is expected to play it on
        // entry.
        var sound = new GameObject("FadeSound") { tag = "FadeSound" }.AddComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("fade");
        var fadeIn = new GameObject("FadeIn");
        var sprite = fadeIn.AddComponent<tk2dSprite>();
        fadeIn.SetActive(false);
        var rig = new GameObject("Rig");
        var player = Level.Player(new Vector3(0, 0, 20));
        // The player sits under a rig, and the tunnel moves the rig rather than the player.
        player.transform.SetParent(rig.transform);
        var agent = player.gameObject.AddComponent<NavMeshAgent>();
        var tunnel = Level.Box(Vector3.zero, 2).AddComponent<tunnelpassgae>();
        tunnel.end_position_offset = new Vector3(0, -5, 40);
        tunnel.fadeIn = fadeIn;
        StandIn.Frame(0.1f);

        player.transform.position = Vector3.zero;
        StandIn.Frame(0.1f);
        Assert.True(fadeIn.activeSelf);
        Assert.False(agent.enabled);
        Assert.True(sound.isPlaying);
        // The rig started at the origin, so it ends at 0 + (0,-5,40) on the same frame the fade
        // comes on and the agent is switched off.
        Assert.Equal(new Vector3(0, -5, 40), rig.transform.position);

        StandIn.Run(0.4f, 0.1f);
        Assert.True(agent.enabled);
        // Once the agent is back on, the player's local position is zeroed, so its world position
        // is the rig's (0,-5,40).
        Assert.Equal(Vector3.zero, player.transform.localPosition);
        Assert.Equal(new Vector3(0, -5, 40), player.transform.position);
        StandIn.Run(10.7f, 0.1f);                   // 1 s, then 10 s more: the fade is put away
        Assert.False(fadeIn.activeSelf);
        Assert.Equal(255f, sprite.color.a);
    }

    [Fact]
    public void LadderSwapsInTheDummyAndHandsBackWhenItArrives()
    {
        var hudItems = new GameObject("HudItems");
        var cube = Level.Box(new Vector3(0, 0, 30), 1, null, false);
        var dummy = new GameObject("Dummy");
        var model = new GameObject("Model");
        // The model's Animator starts disabled and is expected to be switched on when the dummy
        // takes over.
        model.AddComponent<Animator>().enabled = false;
        model.transform.SetParent(dummy.transform);
        dummy.SetActive(false);
        // On arrival Follow is expected to turn Cam0 off and Cam1 on.
        var cams = new[] { new GameObject("Cam0"), new GameObject("Cam1") };
        var follow = Make<Follow>();
        follow.target = new GameObject("Target").transform;
        follow.CameraCollection = cams;
        var player = Level.Player(new Vector3(0, 0, 20));
        var ladder = Level.Box(Vector3.zero, 2).AddComponent<LadderUpDown>();
        ladder.HudItems = hudItems; ladder.LadderCube = cube; ladder.DummyPlayer = dummy; ladder.Player = player.gameObject;
        // A downward climb toward DownPos over a distance of 2 at speed 1.
        ladder.Down = true; ladder.DownPos = new Vector3(0, 10, 0); ladder.DistanceToCover = 2; ladder.speed = 1;
        StandIn.Frame(0.1f);
        // The ladder switches its cube's collider off on the first frame.
        Assert.False(cube.collider.enabled);

        player.transform.position = Vector3.zero;
        // For the first 1.7 s in the trigger the real player is still active.
        StandIn.Run(1.7f, 0.1f);
        Assert.True(player.gameObject.activeSelf);
        Assert.False(ladder.Down);                  // only the first entry starts the descent
        StandIn.Run(0.2f, 0.1f);
        // About 1.9 s in, the dummy has replaced the player, the HUD items are hidden and the
        // model's Animator runs.
        Assert.False(player.gameObject.activeSelf);
        Assert.True(dummy.activeSelf);
        Assert.False(hudItems.activeSelf);
        Assert.True(model.GetComponent<Animator>().enabled);
        float y = model.transform.position.y;
        StandIn.Run(1f, 0.1f);
        Assert.InRange(model.transform.position.y, 2.1f, y - 0.5f);   // eases towards 2

        StandIn.Run(5.5f, 0.1f);   // within a centimetre of 2
        // On arrival everything is handed back: the player and HUD are on, the dummy is off and
        // the camera switches to Cam1.
        Assert.True(ladder.isReachedToDestination);
        Assert.True(player.gameObject.activeSelf);
        Assert.True(hudItems.activeSelf);
        Assert.False(dummy.activeSelf);
        Assert.False(cams[0].activeSelf);
        Assert.True(cams[1].activeSelf);
    }

    [Fact]
    public void PlayerEnteringSwitchesSceneryAndSnowAndLeavingDoesNot()
    {
        var player = Level.Player(new Vector3(0, 0, 20));
        var rooms = new[] { new GameObject("A"), new GameObject("B") };
        var snow = new GameObject("Snow");
        var off = Level.Box(Vector3.zero, 2).AddComponent<ObjectsOffOn>();
        // Entering turns off both rooms and the snow; with snowWalk set it also raises
        // Constants.is_in_snow.
        off.objects_turnOnOff = rooms; off.snowFall = snow; off.is_exterior_onOff = true; off.snowWalk = true;
        var floors = new[] { new GameObject("F") };
        floors[0].SetActive(false);
        var on = Level.Box(new Vector3(0, 0, 40), 2).AddComponent<FloorOnOff>();
        // The second box turns its floor on when entered.
        on.objects_turnOnOff = floors; on.turnOn = true;
        var stranger = Level.Box(new Vector3(0, 0, 10), 1, "EnemyTank", false);
        // A kinematic Rigidbody lets the stranger's entry raise trigger events, so the test shows
        // that the switch ignores it on purpose rather than never seeing it.
        stranger.AddComponent<Rigidbody>().isKinematic = true;
        StandIn.Frame(0.1f);

        stranger.transform.position = Vector3.zero;
        StandIn.Frame(0.1f);
        Assert.True(rooms[0].activeSelf);           // only the player switches

        player.transform.position = Vector3.zero;
        StandIn.Frame(0.1f);
        Assert.False(rooms[0].activeSelf || rooms[1].activeSelf || snow.activeSelf);
        Assert.True(Constants.is_in_snow);
        // Moving from the first box into the second counts as leaving the first; the rooms stay
        // off and the floor comes on.
        player.transform.position = new Vector3(0, 0, 40);
        StandIn.Frame(0.1f);
        Assert.False(rooms[0].activeSelf);          // leaving does nothing
        Assert.True(floors[0].activeSelf);
    }

    [Fact]
    public void RainStartsOneSecondInOnAListedLevel()
    {
        // Level 6 is one of the RainLevels (3 and 6), so rain is due.
        Constants.Selected_Level = 6;
        var rain = new GameObject("Rain"); rain.SetActive(false);
        var script = Make<EnableRain>();
        script.RainStrom = rain; script.RainLevels = new[] { 3, 6 };
        StandIn.Run(0.9f, 0.1f);
        Assert.False(rain.activeSelf);
        // Off at 0.9 s and on by 1.1 s, so the rain starts at the one-second mark.
        StandIn.Run(0.2f, 0.1f);
        Assert.True(rain.activeSelf);
    }

    [Fact]
    public void SnowScrollsWithTimeAndIsResizedEveryFiveSeconds()
    {
        var sky = Make<MeshRenderer>();
        var scroll = sky.gameObject.AddComponent<SnowFallMainMenu>();
        scroll.rend = sky;
        var snow = new GameObject("Snow").AddComponent<ParticleSystem>();
        snow.emissionRate = 10; snow.startSize = 1;
        Make<SnowFallRandomize>().snow = snow;

        StandIn.Run(4.9f, 0.1f);
        // The sky texture's y offset follows -0.5 times Time.time, so it is set from the clock
        // rather than stepped.
        Assert.Equal(-0.5f * Time.time, sky.material.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(10, snow.emissionRate);
        // Crossing the 5 s mark changes the particles: emission becomes a whole number from 50 to
        // 70, and size falls between 0.05 and 0.2.
        StandIn.Run(0.4f, 0.1f);
        Assert.InRange(snow.emissionRate, 50, 70);
        Assert.Equal(snow.emissionRate, Mathf.Round(snow.emissionRate));
        Assert.InRange(snow.startSize, 0.05f, 0.2f);
    }

    [Fact]
    public void CheckpointShowsItsRewardTwoSecondsAfterEachEnable()
    {
        var rewards = new[] { new GameObject("Cash"), new GameObject("Gun") };
        foreach (var r in rewards) r.SetActive(false);
        var holder = new GameObject("CheckPoint");
        holder.SetActive(false);
        var type = holder.AddComponent<EnableEscapeCheckPointType>();
        // CheckPointType 1 picks rewards[1]; rewards[0] must stay hidden.
        type.Rewards = rewards; type.CheckPointType = 1;
        holder.SetActive(true);
        StandIn.Run(1.9f, 0.1f);
        Assert.False(rewards[1].activeSelf);
        StandIn.Run(0.2f, 0.1f);
        // Hidden at 1.9 s and shown by 2.1 s, counted from the moment the holder was enabled.
        Assert.True(rewards[1].activeSelf);
        Assert.False(rewards[0].activeSelf);
    }
}

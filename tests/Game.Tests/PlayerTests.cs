// Player character: Controller3DExample, AttackAnimationEventReciever, MockupMovePlayer, Chest, Follow,
// FollowThePlayer, enableCombo, punchEnable, jetsky_sitting_style, RootMotionScript, Communicator,
// LeadMeToRightDestination (weaponColliderHandler: HealthTests.Punch).
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The player object with the components these tests drive. Its NavMeshAgent starts disabled;
    /// the girl test enables it before the trigger walk.
    /// </summary>
    static GameObject Player()
    {
        var p = new GameObject("Player");
        p.tag = Constants.TANK3D_TAG_PLAYER;
        p.AddComponent<CharacterController>();
        p.AddComponent<Animator>();
        p.AddComponent<NavMeshAgent>().enabled = false;
        p.AddComponent<Controller3DExample>();
        p.AddComponent<AttackAnimationEventReciever>();
        return p;
    }

    /// <summary>
    /// Inactive from the start, so seeing it active later shows that the script under test switched
    /// it on.
    /// </summary>
    static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void TheJoystickWalksThePlayerAlongTheCameraHeadingUnlessHeldOrDead()
    {
        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // A yaw of 90 points the camera's forward along world +x, so pushing the stick up moves
        // the player along +x while z stays 0.
        cam.transform.eulerAngles = new Vector3(30, 90, 0);
        var stick = Make<CNJoystick>("Joystick");
        var player = Player();
        var control = player.GetComponent<Controller3DExample>();
        // One frame lets the joystick and controller start before any input.
        StandIn.Frame();

        // The press starts at (200,200) on one frame and is dragged 100 pixels up on the next, so
        // the joystick sees the touch begin before the drag.
        StandIn.MousePosition(new Vector3(200, 200, 0));
        StandIn.Mouse(0, true);
        StandIn.Frame();
        StandIn.MousePosition(new Vector3(200, 300, 0));   // full deflection forward
        StandIn.Run(1f, 0.05f);
        Assert.InRange(player.transform.position.x, 2.7f, 3.01f);   // forward is the camera's +x
        Assert.Equal(0f, player.transform.position.z, 3);
        Assert.Equal(90f, player.transform.eulerAngles.y, 1);
        // Translate 3, and about 3 units covered in 1 s, put the full-deflection walk at roughly 3
        // units a second.
        Assert.Equal(3f, player.GetComponent<Animator>().GetFloat("Translate"), 3);

        stick.Disable();   // as the tutorials hold the player
        Vector3 at = player.transform.position;
        StandIn.Run(0.5f, 0.05f);
        // With the stick disabled the player holds position and Translate drops to 0.
        Assert.Equal(at, player.transform.position);
        Assert.Equal(0f, player.GetComponent<Animator>().GetFloat("Translate"));

        stick.Enable();
        // isDead stops movement even with the stick enabled and still pushed.
        control.isDead = true;
        StandIn.Run(0.5f, 0.05f);
        Assert.Equal(at, player.transform.position);

        player.GetComponent<Animator>().applyRootMotion = true;
        control.ReLivePlayerAnim();
        // ReLivePlayerAnim is expected to switch root motion off.
        Assert.False(player.GetComponent<Animator>().applyRootMotion);
    }

    [Fact]
    public void AnimationEventsPullTheLeverPickTheGirlAndPutTheWeaponAway()
    {
        var player = Player();
        var events = player.GetComponent<AttackAnimationEventReciever>();
        events.weapon = new GameObject("Sword").AddComponent<Weapon>();
        // Lever events set and then clear the LeverPull flag, and disableWeaponObject hides the
        // weapon.
        events.PlayerLeverPullAnim();
        Assert.True(player.GetComponent<Animator>().GetBool("LeverPull"));
        events.DisableLeverAnim();
        Assert.False(player.GetComponent<Animator>().GetBool("LeverPull"));
        events.disableWeaponObject();
        Assert.False(events.weapon.gameObject.activeSelf);

        // The girl's trigger walks the player to her, then the pick-up animation starts.
        var girl = new GameObject("Girl");
        girl.AddComponent<NavMeshAgent>();
        girl.AddComponent<BoxCollider>();
        girl.transform.position = new Vector3(0, 0, 10);
        var zone = new GameObject("Zone");
        zone.transform.SetParent(girl.transform);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        var lead = zone.AddComponent<LeadMeToRightDestination>();
        lead.dest = new GameObject("Dest");
        lead.dest.transform.position = new Vector3(0, 0, 8);
        // The trigger zone sits at the origin, where the player stands, and its destination is at
        // z 8, two units short of the girl.
        zone.transform.position = Vector3.zero;
        StandIn.Frame();
        // The agent is switched on after the first frame; the trigger is then expected to disable
        // both movement components and walk the player by agent.
        player.GetComponent<NavMeshAgent>().enabled = true;
        StandIn.Run(0.1f);
        Assert.False(player.GetComponent<Controller3DExample>().enabled);
        Assert.False(player.GetComponent<CharacterController>().enabled);
        // Four seconds let the walk from z 0 to the destination at z 8 finish.
        StandIn.Run(4f, 0.05f);
        Assert.InRange(player.transform.position.z, 7.8f, 8f);
        Assert.True(player.GetComponent<Animator>().GetBool("PickGirl"));
        // The trigger's collider is switched off after use.
        Assert.False(zone.GetComponent<BoxCollider>().enabled);

        // The girl's own events: she rides on the player's chest.
        var chest = new GameObject("Spine").AddComponent<Chest>();
        chest.transform.SetParent(player.transform);
        var talk = new GameObject("Talk").AddComponent<Communicator>();
        talk.transform.SetParent(girl.transform);
        talk.PosRotSiz = new[] { new Vector3(0, 0.5f, 0), new Vector3(0, 180, 0) };
        StandIn.Frame();
        talk.SendMessage("MakeMeChild");
        Assert.Same(chest.transform, girl.transform.parent);
        Assert.Equal(new Vector3(0, 0.5f, 0), girl.transform.localPosition);
        Assert.False(girl.GetComponent<NavMeshAgent>().enabled);
        Assert.False(girl.GetComponent<BoxCollider>().enabled);
        // PickMeUP is sent to the girl's child, yet the StandUp flag it sets is on the player's
        // animator.
        talk.SendMessage("PickMeUP");
        Assert.True(player.GetComponent<Animator>().GetBool("StandUp"));
    }

    [Fact]
    public void ParachuteIntroLandsThenTheCameraFollowsAndThePlayerWalksOn()
    {
        var intro = Make<FollowThePlayer>("Intro");
        intro.player_parachute = new GameObject("Parachute");
        var rig = new GameObject("CamRig");
        rig.transform.SetParent(intro.transform);
        var follow = rig.AddComponent<Follow>();
        var player = new GameObject("MockupPlayer");   // the intro's stand-in body
        player.AddComponent<Animator>();
        var drop = player.AddComponent<AnimateTweenUsingPositionArray>();
        // A one-target tween drops the body from y 20 to the ground over 1 s; by 1.2 s the
        // parachute is expected gone and the rig's follow switched on.
        drop.positionTarget = new[] { new Vector3(0, 0, 0) };
        drop.time = 1f;
        player.transform.position = new Vector3(0, 20, 0);
        var walk = player.AddComponent<MockupMovePlayer>();
        walk.destination = new GameObject("Walk").transform;
        walk.destination.position = new Vector3(0, 0, 4);
        // Inactive until follow_player shows it.
        var target = Off("Target");
        target.transform.SetParent(player.transform);
        follow.target = target.transform;
        follow.enabled = false;
        StandIn.Frame();

        intro.follow_player();
        Assert.True(target.activeSelf);
        StandIn.Run(1.2f, 0.05f);
        Assert.False(intro.player_parachute.activeSelf);
        Assert.True(follow.enabled);
        // Translate 2 while walking toward the destination.
        Assert.Equal(2f, player.GetComponent<Animator>().GetFloat("Translate"));
        // Another 2.5 s brings the body from the landing point (0,0,0) to within 0.01 of (0,0,4),
        // at which point Translate returns to 0.
        StandIn.Run(2.5f, 0.05f);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 4), player.transform.position) <= 0.01f);
        Assert.Equal(0f, player.GetComponent<Animator>().GetFloat("Translate"));
        Assert.InRange(rig.transform.position.z, 3.5f, 4f);   // the rig follows
    }

    [Fact]
    public void FollowLerpsWhileEnabledAndSwitchesCameras()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        var follow = Make<Follow>();
        follow.target = target;
        follow.stateBased = true;
        var cams = new[] { new GameObject("Cam0"), new GameObject("Cam1") };
        new GameObject("Heavy Snowfall").transform.SetParent(cams[1].transform);
        follow.CameraCollection = cams;
        StandIn.Frame();
        Assert.Equal(target.position, follow.transform.position);   // snaps at start

        // One frame of lerping from 10 toward 20 is expected to give 10 + (20 − 10) × 0.1 = 11.
        target.position = new Vector3(20, 0, 0);
        StandIn.Frame();
        Assert.Equal(11f, follow.transform.position.x, 3);   // a tenth of the gap
        // The DISABLED state stops the lerp: x stays at 11 although the target is at 20.
        follow.State = Follow.ObjecState.DISABLED;
        StandIn.Frame();
        Assert.Equal(11f, follow.transform.position.x, 3);

        // EnableCambyType(1) shows camera 1 and hides camera 0.
        follow.EnableCambyType(1);
        Assert.False(cams[0].activeSelf);
        Assert.True(cams[1].activeSelf);
        // Hides the child named Heavy Snowfall under camera 1.
        follow.DisableSnowFall(1, false);
        Assert.False(cams[1].transform.Find("Heavy Snowfall").gameObject.activeSelf);
    }

    [Fact]
    public void ToolsAndFightButtonsUnlockByLevel()
    {
        // Unlocks are compared with escape progress 8, not with Selected_Level 4: the extinguisher
        // (3) opens, the hammer (9) does not, and the hammer opens once its level is 8.
        PreferenceManager.setEscapeLevel(8);
        Constants.Selected_Level = 4;
        var combo = Make<enableCombo>();
        combo.FireExtingusherLevel = 3; combo.HammerLevel = 9;
        combo.FireExtingusherButton = Off("FireBtn");
        combo.HammerButton = Off("HammerBtn");
        combo.attack_event = Player().GetComponent<AttackAnimationEventReciever>();
        combo.attack_event.FireExtingusher = Off("Extinguisher");
        combo.attack_event.Hammer = Off("Hammer");
        combo.SendMessage("EnableCombo");
        Assert.True(combo.FireExtingusherButton.activeSelf && combo.attack_event.FireExtingusher.activeSelf);
        Assert.False(combo.HammerButton.activeSelf);

        combo.HammerLevel = 8;   // the hammer, once open, replaces the extinguisher in hand
        combo.SendMessage("EnableCombo");
        Assert.True(combo.attack_event.Hammer.activeSelf);
        Assert.False(combo.attack_event.FireExtingusher.activeSelf);

        // Selected_Level 4 is in PunchLevels; both buttons are expected to appear between 1.9 s
        // and 2.1 s.
        var punch = Make<punchEnable>();
        punch.PunchLevels = new[] { 2, 4 };
        punch.punchButton = Off("Punch");
        punch.kickbutton = Off("Kick");
        StandIn.Run(1.9f);
        Assert.False(punch.punchButton.activeSelf);
        StandIn.Run(0.2f);
        Assert.True(punch.punchButton.activeSelf && punch.kickbutton.activeSelf);
    }

    [Fact]
    public void RiderSitsOnTheJetSkiAndRootMotionRunsAlongZ()
    {
        var rider = Make<jetsky_sitting_style>();
        rider.gameObject.AddComponent<Animator>();
        var runner = Make<RootMotionScript>();
        runner.GetComponent<Animator>().SetFloat("Runspeed", 4);
        // Two 0.02 s frames at Runspeed 4 move 0.08 each, 0.16 in all along z; the first frame
        // also sets the rider's JetSky flag.
        StandIn.Frame(0.02f);
        Assert.True(rider.GetComponent<Animator>().GetBool("JetSky"));
        StandIn.Frame(0.02f);
        Assert.Equal(0.16f, runner.transform.position.z, 4);   // 4 x 0.02 a frame
    }
}

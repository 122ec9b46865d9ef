// Tutorials: tutorialScripts' steps per level advancing on the Constants it polls, the fire and
// enemy-catch triggers, the tank tutorial's pointer and turret check.
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using Xunit;

/// <summary>
/// Tutorial tests set Constants.Selected_Level, build the tutorial object inactive with
/// MakeTutorial, place triggers, then enable it and walk the player with WalkTo while checking the
/// caption, hint objects, saved flags and the design events in order.
/// </summary>
public class TutorialTests : GameTest
{
    /// <summary>
    /// Creates a named GameObject, set active or inactive before it is returned.
    /// </summary>
    static GameObject Obj(string name, bool active = true) { var go = new GameObject(name); go.SetActive(active); return go; }

    // The "Tutorial" object as the gameplay scene holds it (still inactive): every GameObject field
    // filled with a hidden object, the joystick, caption, camera with its swipe follow, HUD and player.
    static tutorialScripts MakeTutorial()
    {
        var t = Obj("Tutorial", false).AddComponent<tutorialScripts>();
        // Reflection fills every public GameObject field with an inactive object named after the
        // field, so no field the tutorial touches is null; the lines below then replace or adjust
        // the ones the tests read.
        foreach (var f in typeof(tutorialScripts).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(t, Obj(f.Name, false));
        t.Joystick = Obj("Joystick");
        t.Joystick.AddComponent<CNJoystick>();
        t.TutorialMsg.AddComponent<TextMesh>();
        t.Camera.SetActive(true);
        t.camFollow = t.Camera.AddComponent<CameraFollowExample>();
        t.Hud = Obj("Hud", false).AddComponent<HudScript>();
        t.Hud.hudItems = Obj("hudItems");
        t.Player = Obj("Player");
        t.Player.tag = Constants.TANK3D_TAG_PLAYER;
        t.Player.AddComponent<CharacterController>();
        t.Player.AddComponent<Animator>();
        // Controller3DExample's enabled flag is what the tests read to tell whether the tutorial
        // has locked movement.
        t.Player.AddComponent<Controller3DExample>();
        return t;
    }

    // A step's trigger, as the level scene places it at the step's spot.
    static Vector3 Step(int level, int step, Vector3 at)
    {
        // A trigger box at the given spot for one level and step; the spot is returned so a test
        // can WalkTo it.
        var go = Obj("Step" + step);
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
        var trigger = go.AddComponent<tutorialStepTrigger>();
        trigger.level = level; trigger.step = step;
        return at;
    }

    // A guard with its catch zone (tutorialEnemyCatch), whose collider the level switches on.
    static GameObject TutorialGuard(Vector3 at)
    {
        // The guard's AI starts disabled, and its "tutorialCollider" child is centred on it to
        // serve as the catch zone.
        var enemy = Actors.Enemy(at);
        enemy.GetComponent<AIController>().enabled = false;
        var zone = enemy.transform.Find("tutorialCollider").gameObject;
        zone.transform.localPosition = Vector3.zero;
        // The zone is kept inactive while its trigger collider (itself disabled) and
        // tutorialEnemyCatch are added, then activated with both in place.
        zone.SetActive(false);
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.enabled = false;
        zone.AddComponent<tutorialEnemyCatch>();
        zone.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Teleports the player, then runs the given time (0.1 s by default) so trigger events and
    /// timers can fire.
    /// </summary>
    static void WalkTo(tutorialScripts t, Vector3 at, float seconds = 0.1f)
    {
        t.Player.transform.position = at;
        StandIn.Run(seconds);
    }

    static string Msg(tutorialScripts t) { return t.TutorialMsg.GetComponent<TextMesh>().text; }

    /// <summary>
    /// Ids of all design-category events, in the order they were logged.
    /// </summary>
    static string[] DesignEvents() { return GA_Wrapper.Events.Where(e => e.Category == "design").Select(e => e.EventId).ToArray(); }

    [Fact]
    public void Level1MovementAndCameraSwipeStepsSaveTheMovementFlag()
    {
        Constants.Selected_Level = 1;
        var t = MakeTutorial();
        var room = Obj("room");
        // The InteriorOnOff registry holds one room, which the tutorial hides when it starts.
        Make<InteriorOnOff>("InteriorOnOff").allInteriors = new[] { room };
        var forward = Step(1, 1, new Vector3(0, 0, 10));
        var right = Step(1, 2, new Vector3(10, 0, 10));
        var exit = Step(1, 3, new Vector3(10, 0, 30));

        t.gameObject.SetActive(true);
        Assert.False(room.activeSelf);
        Assert.False(t.camFollow.enabled);
        // The first caption and the joystick hint appear by 2.2 s.
        StandIn.Run(2.2f);
        Assert.Equal("Use JoyStick to move forward.", Msg(t));
        Assert.True(t.JoystickTutorial.activeSelf);

        WalkTo(t, right);   // reached early: counts nothing
        Assert.Equal(0, Constants.tutorialIncremental);
        // The forward step needs 1.1 s after arrival before the right-side caption appears.
        WalkTo(t, forward, 1.1f);
        Assert.Equal("Move JoyStick right to move right side.", Msg(t));
        WalkTo(t, right);
        // The swipe step switches the camera's swipe follow on and hides the joystick.
        Assert.Equal("Swipe your finger to rotate the camera.", Msg(t));
        Assert.True(t.camFollow.enabled);
        Assert.False(t.Joystick.activeSelf);

        // The player swipes: the camera turns past the step's yaw and the swipe follow goes off.
        StandIn.Mouse(0, true);
        StandIn.Axis("Mouse X", 1f);
        StandIn.Run(0.3f);
        StandIn.Mouse(0, false);
        Assert.False(t.camFollow.enabled);
        // After the swipe, 0.6 s brings the last caption, shows the room and the joystick again,
        // and saves the movement flag as 1.
        StandIn.Run(0.6f);
        Assert.Equal("Just move towards escape point.", Msg(t));
        Assert.True(room.activeSelf);
        Assert.True(t.Joystick.activeInHierarchy);
        Assert.Equal(1, PreferenceManager.getMovementtutorial());

        WalkTo(t, exit);
        // Reaching the exit step hides the caption.
        Assert.False(t.TutorialMsg.activeSelf);
        // The expected events, in order, list Tutorial:Step3 twice.
        Assert.Equal(new[] { "Tutorial:Step1", "Tutorial:Step2", "Tutorial:Step3", "Tutorial:Step3", "Tutorial:Step4" }, DesignEvents());
        Assert.Empty(StandIn.Errors);
    }

    // The level's scene wakes the tutorial before its GAManager: step 1 logs as the tutorial is
    // enabled, finding the GAManager before its Awake, which must keep it and not destroy it.
    [Fact]
    public void GAManagerFoundBeforeItsAwakeStaysTheOneInstance()
    {
        Constants.Selected_Level = 1;
        Make<InteriorOnOff>("InteriorOnOff").allInteriors = new GameObject[0];
        var scene = Obj("Scene", false);
        var t = MakeTutorial();
        t.transform.parent = scene.transform;
        t.gameObject.SetActive(true);
        var ga = new GameObject("GAManager");
        ga.transform.parent = scene.transform;
        var manager = ga.AddComponent<GAManager>();
        scene.SetActive(true);
        StandIn.Frame();
        // GAManager.Instance must be the manager added here, and only the step-1 event has been
        // logged.
        Assert.Same(manager, GAManager.Instance);
        Assert.Equal(new[] { "Tutorial:Step1" }, DesignEvents());
    }

    [Fact]
    public void Level2FightAndGiftAdvanceOnCatchTriggersKillsAndTheGift()
    {
        Constants.Selected_Level = 2;
        var t = MakeTutorial();
        // The checkpoint is step 5, placed past both guards.
        var checkpoint = Step(2, 5, new Vector3(90, 0, 0));
        t.gameObject.SetActive(true);
        var enemy = TutorialGuard(new Vector3(20, 0, 0));
        var second = TutorialGuard(new Vector3(70, 0, 0));
        StandIn.Run(2.1f);
        Assert.True(t.JoystickTutorial.activeSelf);

        WalkTo(t, enemy.transform.position);   // into the guard's catch zone
        // Entering the first guard's zone counts one step, sets the guard attacking and shows the
        // hand-fight hint.
        Assert.Equal(1, Constants.tutorialIncremental);
        Assert.True(enemy.GetComponent<AIController>().isAttacking);
        Assert.True(t.HandFightHand.activeSelf);

        // Killing the guard locks movement within 0.2 s; after 3.6 s more it is unlocked and the
        // gift caption is shown.
        enemy.GetComponent<HealthController>().getHitWithDamage(200, 0, true);
        StandIn.Run(0.2f);
        Assert.False(t.Player.GetComponent<Controller3DExample>().enabled);
        StandIn.Run(3.6f);
        Assert.True(t.Player.GetComponent<Controller3DExample>().enabled);
        Assert.Equal("Get the Christmas gift.", Msg(t));

        var gift = Obj("Gift");
        gift.transform.position = new Vector3(50, 0, 0);
        gift.AddComponent<BoxCollider>().isTrigger = true;
        gift.AddComponent<Bonus>();
        // One frame lets the gift's trigger register before the player walks into it.
        StandIn.Frame();
        WalkTo(t, gift.transform.position, 0.3f);
        Assert.True(Constants.gotGift);

        WalkTo(t, second.transform.position);
        // The second guard's zone shows the kick hint, and its death hides it.
        Assert.True(t.KickFightHand.activeSelf);
        second.GetComponent<HealthController>().getHitWithDamage(200, 0, true);
        StandIn.Run(0.2f);
        Assert.False(t.KickFightHand.activeSelf);
        // The fight flag is saved only when the checkpoint step is reached.
        Assert.NotEqual(1, PreferenceManager.getFighttutorial());
        WalkTo(t, checkpoint);
        Assert.Equal(1, PreferenceManager.getFighttutorial());
    }

    [Fact]
    public void Level3ExtinguisherTutorialAdvancesOnBothFireTriggersAndSavesItsFlag()
    {
        Constants.Selected_Level = 3;
        var t = MakeTutorial();
        // The tutorial's own fire collider gets a trigger and FireTutorial, as does a separate
        // checkpoint at x 80.
        t.fireTutorialCollider.AddComponent<BoxCollider>().isTrigger = true;
        t.fireTutorialCollider.AddComponent<FireTutorial>();
        var checkpoint = Obj("checkpoint");
        checkpoint.transform.position = new Vector3(80, 0, 0);
        checkpoint.AddComponent<BoxCollider>().isTrigger = true;
        checkpoint.AddComponent<FireTutorial>();
        t.gameObject.SetActive(true);
        StandIn.Run(0.1f);
        // On enable the tutorial enters extinguisher stage 1, locks movement and asks for the
        // extinguisher button.
        Assert.Equal(1, Constants.fireExtinguisherTutorial);
        Assert.False(t.Player.GetComponent<Controller3DExample>().enabled);
        Assert.Equal("Tap Fire Extinguisher Button", Msg(t));

        Constants.isFire = true;   // the extinguisher puts the fire out (fire_collision)
        StandIn.Frame();
        // With Constants.isFire set, the extinguisher hint goes away on the next frame.
        Assert.False(t.FireExtinguisherHand.activeSelf);

        t.Player.transform.position = checkpoint.transform.position;
        StandIn.Run(0.1f);
        // The checkpoint trigger moves the stage to 2, hides the tutorial's fire collider and
        // saves the extinguisher flag.
        Assert.Equal(2, Constants.fireExtinguisherTutorial);
        Assert.False(t.fireTutorialCollider.activeSelf);
        Assert.Equal(1, PreferenceManager.GetFireExtinguisherTutorial());
    }

    [Fact]
    public void Level4KeyAndDoorStepsSaveTheKeyFlag()
    {
        Constants.Selected_Level = 4;
        var t = MakeTutorial();
        var door = Step(4, 1, new Vector3(0, 0, 10));
        var keySpot = Step(4, 2, new Vector3(20, 0, 10));
        // Step 3 is placed at the door's spot, so a second visit to the door counts as the use-key
        // step.
        Step(4, 3, door);
        var key = Obj("Key");
        key.transform.position = keySpot;
        key.AddComponent<BoxCollider>().isTrigger = true;
        key.AddComponent<KeyPickup>();
        var lockedDoor = Obj("LockedDoor");
        lockedDoor.tag = "LockedDoor";
        lockedDoor.transform.position = door;
        lockedDoor.AddComponent<BoxCollider>().isTrigger = true;
        lockedDoor.AddComponent<KeyAndLockPick>();
        lockedDoor.AddComponent<keyPopup>().keymsg = Obj("KeyMsg", false).AddComponent<TextMesh>();
        // The HUD's use-key button acts on the player and a partner whose agent and Civilian are
        // disabled.
        var useKey = Make<DoorUnlocking>("UseKey");   // the HUD's use-key button
        useKey.player = t.Player;
        useKey.PlayerPartner = Obj("Wife");
        useKey.PlayerPartner.AddComponent<NavMeshAgent>().enabled = false;
        useKey.PlayerPartner.AddComponent<Civilian>().enabled = false;
        useKey.DoorOpened = Make<AudioSource>();
        useKey.DoorUnlockedText = Obj("Unlocked", false).AddComponent<TextMesh>();
        // The weapon tabs hold a single key tab, which OnKeySelection selects before the door is
        // opened.
        var tabs = Make<TrySelection>();
        tabs.Buttons = new[] { Obj("KeyTab") };
        tabs.Weapons = new GameObject[0];
        tabs.Pointer = Obj("Pointer");
        t.gameObject.SetActive(true);
        StandIn.Run(0.2f);
        // No caption is shown until the door is reached.
        Assert.False(t.TutorialMsg.activeSelf);

        WalkTo(t, door);
        Assert.Equal("Door is locked. Follow green arrows to key.", Msg(t));
        Assert.True(t.KeyArrows.activeSelf);
        WalkTo(t, keySpot, 0.2f);
        // The key object is destroyed on pickup, which Unity's == null test reports, and the key
        // count becomes 1.
        Assert.True(key == null);
        Assert.Equal(1, Constants.NoOfKeys);
        Assert.True(t.DoorArrows.activeSelf);
        WalkTo(t, door, 0.2f);
        Assert.Equal("Use Key", Msg(t));
        tabs.OnKeySelection();
        StandIn.Run(0.1f);
        useKey.SendMessage("OpenTheDoor");
        StandIn.Run(0.2f);
        // Opening the door uses up the key and saves the key tutorial flag as 1.
        Assert.Equal(0, Constants.NoOfKeys);
        Assert.Equal(1, PreferenceManager.getcarttutorial());
    }

    [Fact]
    public void TankPointerPingPongsScaleBeforeMove()
    {
        var both = Make<Tank3DTutorialPointerAnimation>();
        // This pointer both scales and moves; the second one below only moves.
        both.IsScaleAnimation = both.IsTranslationAnimation = true;
        both.ScaleFactor = 2f;
        both.TranslationVector = new Vector3(0, 10, 0);
        var move = Make<Tank3DTutorialPointerAnimation>();
        move.IsTranslationAnimation = true;
        move.TranslationVector = new Vector3(0, 10, 0);
        StandIn.Frame(0.01f);
        StandIn.Run(0.49f, 0.01f);
        // After 0.5 s the scale has reached 2 while the position has not moved, and the move-only
        // pointer has reached y 10.
        Assert.Equal(2f, both.transform.localScale.x, 3);
        Assert.Equal(Vector3.zero, both.transform.localPosition);
        Assert.Equal(10f, move.transform.localPosition.y, 3);
        StandIn.Run(0.5f, 0.01f);
        // By 1 s both are back at their start values, scale 1 and y 0.
        Assert.Equal(1f, both.transform.localScale.x, 2);
        Assert.Equal(0f, move.transform.localPosition.y, 2);
    }

    [Fact]
    public void TurretCheckNeedsLeftPastAQuarterThenRightFromZero()
    {
        int left = 0, right = 0;
        // The callbacks are counted so the test can check that each fires once.
        Tank3DTurretRotationMonitor.OnLeftDone = () => left++;
        Tank3DTurretRotationMonitor.OnRightDone = () => right++;
        Make<Tank3DTurretRotationMonitor>();
        StandIn.Frame();

        // A right turn before the left check is done counts toward nothing.
        SingleJoyStickController.OnTurnTurretRight(1f);   // ignored before left is done
        SingleJoyStickController.OnTurnTurretLeft(-0.1f);
        Assert.Equal(0, left);
        // Left turns add up: -0.1 - 0.2 = -0.3, past -0.25, so left fires once, and the further -1
        // does not fire it again.
        SingleJoyStickController.OnTurnTurretLeft(-0.2f);   // -0.3 is past -0.25
        SingleJoyStickController.OnTurnTurretLeft(-1f);
        Assert.Equal(1, left);
        SingleJoyStickController.OnTurnTurretRight(0.2f);
        // A right turn of 0.2 alone does not complete the right check; after the two further right
        // turns it has fired once.
        Assert.Equal(0, right);
        SingleJoyStickController.OnTurnTurretRight(0.1f);
        SingleJoyStickController.OnTurnTurretRight(1f);
        Assert.Equal(1, right);
    }
}

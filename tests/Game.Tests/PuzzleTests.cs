// Puzzles and items: the computer-room password, the gas cylinder countdown and the level-7 gift
// machine with its conveyor.
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
    /// <summary>
    /// Builds a level in escape mode, saves the level as reached, runs 0.1 s so the scene can
    /// start, then presses mission continue so play can begin; the enemy values are passed on to
    /// GameplayScene.Def.
    /// </summary>
    static GameplayScene Level(int level, params float[] enemies)
    {
        Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
        Constants.Selected_Level = level;
        PreferenceManager.setEscapeLevel(level);
        GameplayScene.Def("LevelDetails_StickMan/Lvl" + level, true, enemies);
        var scene = new GameplayScene();
        StandIn.Run(0.1f);
        scene.hud.onMissionContinuePressed();
        return scene;
    }

    /// <summary>
    /// Panel texts need their own objects, and the correct and wrong texts start inactive so the
    /// asserts can see the panel turn them on.
    /// </summary>
    static TextMesh Text(string name, bool active = true)
    {
        var t = new GameObject(name).AddComponent<TextMesh>();
        t.gameObject.SetActive(active);
        return t;
    }

    [Fact]
    public void RightPasswordTurnsTheLasersOffAdvancesTheHintAndCompletesTheLevel()
    {
        var scene = Level(8);
        // Both password sounds are created, but only the correct one is kept to check that it
        // plays.
        Actors.Sound("WrongPassword");
        var right = Actors.Sound("CorrectPassword");
        var room = new GameObject("ComputerRoom");
        room.tag = "ComputerRoom";
        var roomTrigger = room.AddComponent<BoxCollider>();
        // Two objects tagged LaserFence are the lasers the right password has to switch off.
        var lasers = Enumerable.Range(0, 2).Select(i => { var l = new GameObject("Laser" + i); l.tag = "LaserFence"; return l; }).ToArray();
        var hints = Make<HintsSerialActivation>();
        hints.Hints = new[] { Make<HintDesc>(), Make<HintDesc>() };
        var panel = Make<passwordpanel>("PasswordPanel");
        panel.Password = Text("Password"); panel.Correct = Text("Correct", false); panel.Wrong = Text("Wrong", false);
        panel.currentHint = hints;
        panel.hud = scene.hud;
        panel.gameObject.AddComponent<AnimateTweenUsingPositionArray>().positionTarget = new[] { Vector3.zero, new Vector3(0, 1000, 0) };
        // Ten number buttons, one per digit, each writing into the panel's Password text.
        var keys = "0123456789".ToDictionary(c => c, c => { var b = Make<passwordButton>(c.ToString()); b.Password = panel.Password; return b; });
        StandIn.Frame();
        // The panel is paused before typing; the time scale stays 0 until the right password is
        // entered.
        panel.SendMessage("PauseGame");

        // Five digits are pressed but only four are shown, so the entry holds at most four
        // characters.
        foreach (char c in "12345") keys[c].SendMessage("OnNumberPressed");
        Assert.Equal("1234", panel.Password.text);
        // A wrong password shows the Wrong text, which hides again within 0.6 s, while the game
        // stays paused and every laser stays on.
        panel.SendMessage("CheckPassword");
        Assert.True(panel.Wrong.gameObject.activeSelf);
        StandIn.Run(0.6f);
        Assert.False(panel.Wrong.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(lasers.All(l => l.activeSelf));

        // Five presses of back clear all four digits, so pressing back on an empty entry does no
        // harm.
        for (int i = 0; i < 5; i++) panel.SendMessage("OnBackPressed");
        // 4711 is accepted as the password for level 8.
        foreach (char c in "4711") keys[c].SendMessage("OnNumberPressed");
        panel.SendMessage("CheckPassword");
        Assert.True(panel.Correct.gameObject.activeSelf && right.isPlaying);
        // The right password turns off the lasers and the computer-room trigger, plays its sound
        // and sets the time scale back to 1.
        Assert.False(lasers.Any(l => l.activeSelf) || roomTrigger.enabled);
        Assert.Equal(1f, Time.timeScale);
        // After 1.1 s the hint has advanced to the second one and the Correct text is hidden, yet
        // the saved level is still 8.
        StandIn.Run(1.1f);
        Assert.Equal(1, hints.currentHintnumber);
        Assert.False(panel.Correct.gameObject.activeSelf);
        Assert.Equal(8, PreferenceManager.getEscapeLevel());
        // One more second later the level counts as completed and the saved escape level becomes
        // 9.
        StandIn.Run(1f);
        Assert.Equal(9, PreferenceManager.getEscapeLevel());
    }

    [Fact]
    public void GasCylinderCountsDownFromTenThenHitsEveryEnemy()
    {
        // Level 6 is built with two enemy values for the gas to reach.
        var scene = Level(6, 5f, -5f);
        var gas = Make<gasCylinderScript>("GasButton");
        gas.gameObject.AddComponent<AudioSource>();
        gas.ClockTick = Resources.Load<AudioClip>("Sounds/Tick");
        gas.CylinderSprite = new GameObject("CylinderIcon");
        gas.timePanel = new GameObject("TimePanel");
        gas.timePanel.SetActive(false);
        // The cylinder is made an asset so it is spawned as a copy, found below by its "(Clone)"
        // name.
        gas.GasCylinder = StandIn.MakeAsset(new GameObject("GasCylinder"));
        gas.Remtime = Text("RemainingTime");
        gas.Player = scene.player;
        StandIn.Frame();

        // Using the cylinder hides its icon, shows the timer panel at "10" and places a copy 0.2
        // above the player.
        gas.SendMessage("UseCylinder");
        Assert.False(gas.CylinderSprite.activeSelf);
        Assert.True(gas.timePanel.activeSelf);
        Assert.Equal("10", gas.Remtime.text);
        var cylinder = GameObject.Find("GasCylinder(Clone)");
        Assert.Equal(scene.player.transform.position + new Vector3(0, 0.2f, 0), cylinder.transform.position);
        // At 10.5 s the counter shows 0, yet every enemy still has health left, so the blast comes
        // after the count reaches zero.
        StandIn.Run(10.5f);
        Assert.Equal("0", gas.Remtime.text);
        Assert.True(scene.Enemies.All(e => e.GetComponent<HealthController>().health > 0));

        // The enemy list is taken before the blast, so the same objects are checked after it.
        var enemies = scene.Enemies;
        StandIn.Run(1f);
        // After one more second every enemy has health 0, and the panel, the cylinder copy and the
        // gas button are all inactive.
        Assert.True(enemies.All(e => e.GetComponent<HealthController>().health == 0));
        Assert.False(gas.timePanel.activeSelf || cylinder.activeSelf || gas.gameObject.activeSelf);
    }

    [Fact]
    public void GiftMachineWalksThePlayerToTheLeverAndRunsTheConveyor()
    {
        // Level 7 is selected before anything else is built.
        Constants.Selected_Level = 7;
        // The player starts at z = -4, outside the machine's 2-unit trigger around the origin.
        var player = Actors.Player(new Vector3(0, 0, -4));
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<AttackAnimationEventReciever>();
        var anim = player.GetComponent<Animator>();

        var machine = new GameObject("GiftMachine");
        var trigger = machine.AddComponent<BoxCollider>();
        trigger.isTrigger = true; trigger.size = new Vector3(2, 2, 2);
        // The trigger and GiftMachine start disabled; EnableConveyerBelt turns both on during the
        // first frame, as the assert after it checks.
        trigger.enabled = false;
        var gifts = machine.AddComponent<GiftMachine>();
        gifts.enabled = false;
        gifts.face = new GameObject("Face");
        gifts.dest = new GameObject("LeverSpot");
        gifts.dest.transform.position = new Vector3(3, 0, 0);
        gifts.lever = new GameObject("Lever");
        var belt = gifts.converBelt = Make<ConverBeltGift>("Belt");
        belt.rend = belt.gameObject.AddComponent<MeshRenderer>();
        belt.giftTarget = new GameObject("GiftTarget");
        belt.giftTarget.transform.position = new Vector3(10, 0, 10);
        belt.giftTargetDown = new GameObject("GiftTargetDown");
        belt.giftTargetDown.transform.position = new Vector3(5, 0, 10);
        belt.rePosition = new GameObject("Reposition");
        belt.rePosition.transform.position = new Vector3(0, 0, 10);
        var gift = new GameObject("Gift");
        // The gift starts at x 4.9, just short of GiftTargetDown at x 5; later it is expected
        // between 0.2 and 0.6, near Reposition at x 0.
        gift.transform.position = new Vector3(4.9f, 0, 10);
        belt.defaultGifts = new[] { gift };
        // This MoveGifts drifts towards giftTarget; the last assert expects its distance from the
        // origin to grow by 0.3 per second since start.
        var drifting = Make<MoveGifts>();
        drifting.target = belt.giftTarget;
        float start = Time.time;
        var enabler = Make<EnableConveyerBelt>();
        enabler.collider = trigger; enabler.giftMachine = gifts;
        StandIn.Frame();
        Assert.True(trigger.enabled && gifts.enabled);

        // Moving the player to the origin puts it inside the trigger.
        player.transform.position = Vector3.zero;
        StandIn.Run(0.1f, 0.02f);
        // Within 0.1 s the CharacterController and Controller3DExample are off, so the player's
        // own controls cannot move it while it is led to the lever.
        Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<Controller3DExample>().enabled);
        StandIn.Run(1f);
        // After a second the player stands within 0.2 of LeverSpot at (3, 0, 0), and the
        // NavMeshAgent and trigger are off, so the walk cannot start again.
        Assert.InRange(Vector3.Distance(gifts.dest.transform.position, player.transform.position), 0f, 0.2f);
        Assert.False(player.GetComponent<NavMeshAgent>().enabled || trigger.enabled);
        StandIn.Run(0.3f);
        // The LeverPull animator flag is set 0.3 s after arrival.
        Assert.True(anim.GetBool("LeverPull"));

        // 1.7 s later the flag is cleared and all three movement components are on again; the
        // lever's z angle reads 290, which is -70 as Unity reports it.
        StandIn.Run(1.7f);
        Assert.False(anim.GetBool("LeverPull"));
        Assert.True(player.GetComponent<CharacterController>().enabled && player.GetComponent<Controller3DExample>().enabled);
        Assert.True(player.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(290f, gifts.lever.transform.eulerAngles.z, 1);   // swung to -70
        // A second later the belt's texture offset has moved and the gift has been carried back
        // towards Reposition.
        StandIn.Run(1f);
        Assert.NotEqual(Vector2.zero, belt.rend.material.GetTextureOffset("_MainTex"));
        Assert.InRange(gift.transform.position.x, 0.2f, 0.6f);
        Assert.Equal(0.3f * (Time.time - start), drifting.transform.position.magnitude, 1);
    }
}

// Doors, locks and breakables: file cuts, the key door, sliding doors, breakable lockers and
// walls, the toilet part, the explosion, the lid, the vault and the push/pull props.
using System.Linq;
using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
    // A solid prop with a body, as the scene's doors, walls and tools are.
    static GameObject Body(string name, Vector3 pos, string tag = null, bool kinematic = false)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.position = pos;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>().isKinematic = kinematic;
        return go;
    }

    // The tool touches the target for one physics step, then is drawn back.
    static void Strike(GameObject tool, GameObject target)
    {
        var back = tool.transform.position;
        tool.transform.position = target.transform.position;
        // Steps are 0.02 s; the second frame moves the tool away, so the next strike is a fresh
        // contact.
        StandIn.Frame(0.02f);
        tool.transform.position = back;
        StandIn.Frame(0.02f);
    }

    static TextMesh Text(string name, bool active = true)
    {
        var t = new GameObject(name).AddComponent<TextMesh>();
        t.gameObject.SetActive(active);
        return t;
    }

    // The weapon/action tabs of the HUD.
    static TrySelection Tabs(GameObject player)
    {
        var tabs = new GameObject("Tabs").AddComponent<TrySelection>();
        // The tabs get seven buttons, four weapon slots and a pointer, and the StickManEscape
        // added to the player is handed to them.
        tabs.Buttons = Enumerable.Range(0, 7).Select(i => new GameObject("Tab" + i)).ToArray();
        tabs.Weapons = Enumerable.Range(0, 4).Select(i => new GameObject("Weapon" + i)).ToArray();
        tabs.Pointer = new GameObject("Pointer");
        tabs.player = player.AddComponent<StickManEscape>();
        return tabs;
    }

    [Fact]
    public void FileCutsTheDoorOffItsHingeAndTheDoorFallsTheFenceFallsAndLevelOneHidesTheFile()
    {
        var sound = Actors.Sound("FileCutSound");
        var door = Body("Door", Vector3.zero);
        // The door starts fully frozen and held by a hinge, so a cut shows up as the hinge going
        // and the constraints later clearing.
        door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        door.AddComponent<HingeJoint>();
        door.AddComponent<DoorCut>();
        var fence = Body("Fence", new Vector3(10, 0, 0));
        fence.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        fence.AddComponent<FenceCut>();
        var door1 = Body("Level1Door", new Vector3(20, 0, 0));
        door1.AddComponent<HingeJoint>();
        door1.AddComponent<level1doorcut>();
        // The file is tagged, kinematic and parked at z -3, and is moved in only during strikes.
        var file = Body("File", new Vector3(0, 0, -3), Constants.TANK3D_TAG_File, true);
        StandIn.Frame();

        // The first cut plays the sound, leaves two cuts remaining, removes the hinge and spawns
        // the fire effect.
        Strike(file, door);
        Assert.True(sound.isPlaying);
        Assert.Equal(2, Constants.FileCutRemains);
        Assert.Null(door.GetComponent<HingeJoint>());
        Assert.NotNull(GameObject.Find("Fire_01(Clone)"));
        // A second strike does not count again, and the door stays frozen until the 2 s run lets
        // it go.
        Strike(file, door);
        Assert.Equal(2, Constants.FileCutRemains);
        Assert.Equal(RigidbodyConstraints.FreezeAll, door.GetComponent<Rigidbody>().constraints);
        StandIn.Run(2f);
        Assert.Equal(RigidbodyConstraints.None, door.GetComponent<Rigidbody>().constraints);
        Strike(file, door);   // the cut door counts once
        Assert.Equal(2, Constants.FileCutRemains);

        // The fence is released 2 s after its cut and brings the remaining count to 1.
        Strike(file, fence);
        StandIn.Run(2f);
        Assert.Equal(RigidbodyConstraints.None, fence.GetComponent<Rigidbody>().constraints);
        Assert.Equal(1, Constants.FileCutRemains);
        // The level 1 door loses its hinge at once and the count reaches 0; 2 s later the file
        // itself is hidden.
        Strike(file, door1);
        Assert.Null(door1.GetComponent<HingeJoint>());
        Assert.Equal(0, Constants.FileCutRemains);
        StandIn.Run(2f);
        Assert.False(file.activeSelf);
    }

    [Fact]
    public void KeyInHandOpensTheLockedDoorsAndOnRiotLevelSevenTheEscapePoint()
    {
        // Riot level 7 is selected so that opening the door is expected to show the escape point
        // as well.
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        Constants.Selected_Level = 7;
        var player = Actors.Player(new Vector3(0, 0, -6));
        var tabs = Tabs(player);

        var door = new GameObject("LockedDoor");
        door.tag = "LockedDoor";
        var trigger = door.AddComponent<BoxCollider>();
        // The door trigger is a 3 by 2 by 3 box around the origin, and the player starts outside
        // it at z -6.
        trigger.isTrigger = true; trigger.size = new Vector3(3, 2, 3);
        door.AddComponent<KeyAndLockPick>();
        var popup = door.AddComponent<keyPopup>();
        popup.keymsg = Text("KeyMsg"); popup.Destroyable = true;

        var partner = new GameObject("Partner");
        partner.AddComponent<NavMeshAgent>().enabled = false;
        // The partner's agent and Civilian start disabled, so the test can see the unlock enable
        // the agent.
        partner.AddComponent<Civilian>().enabled = false;
        var escape = new GameObject("EscapePoint");
        escape.SetActive(false);
        var level7 = new GameObject("Level7");
        level7.tag = "Level7";
        level7.AddComponent<level7EscapePoint>().EscapePoint = escape;
        var useKey = Make<DoorUnlocking>("UseKey");
        useKey.player = player; useKey.PlayerPartner = partner;
        useKey.DoorOpened = Actors.Sound("DoorOpened");
        useKey.DoorUnlockedText = Text("Unlocked", false);
        StandIn.Run(0.1f);

        // Without the key selected, entering the trigger and calling OpenTheDoor leaves the door
        // up and no door recorded on the player's controller.
        player.transform.position = Vector3.zero;
        StandIn.Run(0.1f);
        useKey.OpenTheDoor();
        Assert.True(door.activeSelf);
        Assert.Null(player.GetComponent<Controller3DExample>().DoorToUnlock);

        // The player leaves, selects the key tab and re-enters, so the door is recorded while the
        // key is in hand.
        player.transform.position = new Vector3(0, 0, -6);
        StandIn.Run(0.1f);
        tabs.OnKeySelection();
        player.transform.position = Vector3.zero;
        StandIn.Run(0.1f);
        Assert.Same(door, player.GetComponent<Controller3DExample>().DoorToUnlock);
        useKey.OpenTheDoor();

        // Opening hides the door and the key button, plays the sound, shows the text, sets
        // DoorOpened, starts the partner moving with its agent on, and shows the escape point.
        Assert.False(door.activeSelf || useKey.gameObject.activeSelf);
        Assert.True(useKey.DoorOpened.isPlaying && useKey.DoorUnlockedText.gameObject.activeSelf);
        Assert.True(Constants.DoorOpened && partner.GetComponent<Civilian>().ismovingPartnerLevel);
        Assert.True(partner.GetComponent<NavMeshAgent>().enabled);
        Assert.True(escape.activeSelf);
    }

    [Fact]
    public void LockerBreaksAfterFiveHitsWallAfterThreeAndTheWrenchTakesTheToiletApart()
    {
        // A second AudioSource holding the break clip is added to the lock sound object, and that
        // source is the one expected to play.
        var lockSounds = Actors.Sound("LockBreakSound").gameObject.AddComponent<AudioSource>();
        lockSounds.clip = Resources.Load<AudioClip>("Sounds/Break");
        Actors.Sound("WallBreakSound");
        var spanner = Actors.Sound("SpannerSound");
        var locker = Body("Locker", Vector3.zero);
        // The gems template is inactive, so each break shows up as one Gems(Clone).
        var gems = StandIn.MakeAsset(new GameObject("Gems"));
        gems.SetActive(false);
        locker.AddComponent<LockerBreak>().gems = gems;
        var wall = Body("Wall", new Vector3(10, 0, 0), null, true);
        wall.AddComponent<Wallbreak>();
        var toilet = Body("Toilet", new Vector3(20, 0, 0));
        var part = toilet.AddComponent<ToiletDisassamble>();
        part.final_Position = new Vector3(20, 0, 1);
        var hammer = Body("Hammer", new Vector3(0, 0, -5), Constants.TANK3D_TAG_HAMMER, true);
        var wrench = Body("Wrench", new Vector3(0, 0, -5), Constants.TANK3D_TAG_Wrench, true);
        StandIn.Frame();

        // Five hammer hits spawn no gems; the sixth strike, made with the wrench, breaks the
        // locker, and a seventh adds no second clone.
        for (int hit = 1; hit <= 5; hit++) Strike(hammer, locker);
        Assert.Null(GameObject.Find("Gems(Clone)"));
        Strike(wrench, locker);   // any body breaks it, once
        Strike(wrench, locker);
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.name == "Gems(Clone)");
        // The gems appear 0.3 to the side of the locker at the origin.
        Assert.Equal(new Vector3(-0.3f, 0, 0), GameObject.Find("Gems(Clone)").transform.position);
        Assert.True(lockSounds.isPlaying);

        // Three hammer hits leave the wall kinematic, and the fourth frees it.
        for (int hit = 1; hit <= 3; hit++) Strike(hammer, wall);
        Assert.True(wall.GetComponent<Rigidbody>().isKinematic);
        Strike(hammer, wall);
        Assert.False(wall.GetComponent<Rigidbody>().isKinematic);

        // The wrench plays the spanner sound, and the toilet part reaches its final position
        // between 2.5 s and 3.1 s later.
        Strike(wrench, toilet);
        Assert.True(spanner.isPlaying);
        StandIn.Run(2.5f);
        Assert.NotEqual(part.final_Position, toilet.transform.localPosition);
        StandIn.Run(0.6f);
        Assert.Equal(part.final_Position, toilet.transform.localPosition);
    }

    [Fact]
    public void SlidingDoorOpensWhileThePlayerStandsInItAndOnLevelSixOnlyWithTheCard()
    {
        // On level 6 the sliding door needs the card.
        Constants.Selected_Level = 6;
        var door = new GameObject("SlidingDoor");
        var trigger = door.AddComponent<BoxCollider>();
        trigger.isTrigger = true; trigger.size = new Vector3(2, 2, 2);
        door.AddComponent<SlidingDoor>();
        var player = Actors.Player(Vector3.zero);
        // Standing in the trigger for 1.5 s without the card leaves the door at z 0; with the card
        // it slides to z -1 within 1.1 s and closes within 1.1 s once the player is 10 away.
        StandIn.Run(1.5f);
        Assert.Equal(0f, door.transform.localPosition.z);

        Constants.CardEquiped = true;
        StandIn.Run(1.1f);
        Assert.Equal(-1f, door.transform.localPosition.z, 3);
        player.transform.position = new Vector3(0, 0, -10);
        StandIn.Run(1.1f);
        Assert.Equal(0f, door.transform.localPosition.z, 3);
    }

    [Fact]
    public void ExplosionKillsTheEnemiesItTouchesAndThrowsTheVault()
    {
        // The enemy at x 1 and the vault at x -1 both lie inside the radius 3 capsule at the
        // origin.
        var enemy = Actors.Enemy(new Vector3(1, 0, 0));
        var vault = Body("Vault", new Vector3(-1, 0, 0), "Vault");
        vault.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        var blast = new GameObject("Explosion");
        blast.SetActive(false);
        var capsule = blast.AddComponent<CapsuleCollider>();
        capsule.radius = 3f;
        blast.AddComponent<Rigidbody>().isKinematic = true;
        blast.AddComponent<AudioSource>();
        var script = blast.AddComponent<ExplosionScript>();
        script.DoorExplosion = StandIn.MakeAsset(new GameObject("Smoke"));
        script.DeathType = 3;
        // The blast is activated only after it is wired and runs for two 0.02 s frames.
        blast.SetActive(true);
        StandIn.Run(0.04f, 0.02f);

        Assert.Equal(0f, enemy.GetComponent<HealthController>().health);
        Assert.Equal(3, enemy.GetComponent<HealthController>().DeathType);
        Assert.Equal(RigidbodyConstraints.None, vault.GetComponent<Rigidbody>().constraints);
        // The vault lies at x -1, so being thrown from the blast gives it a negative x velocity
        // once its constraints are cleared.
        Assert.True(vault.GetComponent<Rigidbody>().velocity.x < 0f);
        // The smoke is spawned at the vault, lifted by 0.5.
        Assert.Equal(new Vector3(-1, 0.5f, 0), GameObject.Find("Smoke(Clone)").transform.position);
        StandIn.Run(0.1f);
        // Within 0.1 s the capsule is off, so later frames hit nothing, and within 5 s more the
        // blast object is gone.
        Assert.False(capsule.enabled);
        StandIn.Run(5f);
        Assert.False(blast.activeSelf);
    }

    [Fact]
    public void PushTabFreesThePropForTwoSecondsAndPullDrawsItToThePlayer()
    {
        Actors.Sound("PullPushSound");
        var player = Actors.Player(new Vector3(0, 0, -10));
        var tabs = Tabs(player);
        var prop = Body("Crate", Vector3.zero);
        var body = prop.GetComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.FreezeAll;
        var box = prop.GetComponent<BoxCollider>();
        // The crate's trigger is 3 by 1 by 3, so the player at z -1.5 stands inside it.
        box.isTrigger = true; box.size = new Vector3(3, 1, 3);
        prop.AddComponent<PushObjects>();
        StandIn.Frame();

        // The push tab frees the crate to slide, turning off the trigger and keeping only Y and
        // rotation frozen; 2 s after the player leaves, the trigger and the full freeze return.
        tabs.SendMessage("OnPushSelection");
        player.transform.position = new Vector3(0, 0, -1.5f);
        StandIn.Run(0.1f, 0.02f);
        Assert.False(box.isTrigger);
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation, body.constraints);
        player.transform.position = new Vector3(0, 0, -10);
        StandIn.Run(2f);
        Assert.True(box.isTrigger);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);

        // Pull drives the crate toward the player on the negative z side at more than 10 units per
        // second.
        tabs.SendMessage("OnPullSelection");
        player.transform.position = new Vector3(0, 0, -1.5f);
        StandIn.Run(0.1f, 0.02f);
        Assert.True(body.velocity.z < -10f);
        // Choosing the attack tab clears both the push and pull flags.
        tabs.OnAttackSelection();
        Assert.False(Constants.PushButtonPressed || Constants.PullButtonPressed);
    }

    [Fact]
    public void LidOpensForThePlayerVaultHitSoundsAndKeyHintShowsOnItsLevel()
    {
        // Level 4 matches the key hint's msgLevel, so the message shows.
        Constants.Selected_Level = 4;
        var lid = Make<rotate_lid>();
        var trigger = lid.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        lid.pivot = new GameObject("Pivot");
        // The lid turns 90 degrees over 0.5 s; 0.6 s after the player enters it is open, and 0.6 s
        // after the player leaves it is back at 0.
        lid.angle = 90f; lid.time = 0.5f;
        var vault = Make<VaultSound>();
        vault.transform.position = new Vector3(5, 0, 0);
        var vaultSound = Actors.Sound("VaultSound");
        var door = Make<keyPopup>();
        door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        door.keymsg = Text("KeyMsg", false); door.keyicon = new GameObject("KeyIcon"); door.HandAnim = new GameObject("Hand");
        door.msgLevel = 4; door.msg = "You need a key";
        var player = Actors.Player(new Vector3(0, 0, -10));
        StandIn.Frame();

        player.transform.position = Vector3.zero;
        // The hint and hand come up with the set text and are gone after 4.5 s more.
        StandIn.Run(0.6f);
        Assert.Equal(90f, lid.pivot.transform.eulerAngles.y, 1);
        Assert.True(door.keymsg.gameObject.activeSelf && door.HandAnim.activeSelf);
        Assert.Equal("You need a key", door.keymsg.text);
        StandIn.Run(4.5f);
        Assert.False(door.keymsg.gameObject.activeSelf || door.HandAnim.activeSelf);
        player.transform.position = new Vector3(0, 0, -10);
        StandIn.Run(0.6f);
        Assert.Equal(0f, lid.pivot.transform.eulerAngles.y, 1);

        // Playing the vault sound also spawns the hammer effect at the vault's position.
        vault.play_valut_sound();
        Assert.True(vaultSound.isPlaying);
        Assert.Equal(vault.transform.position, GameObject.Find("HammerEffect(Clone)").transform.position);
    }

    [Fact]
    public void DoorUnlockFreezesOnItsLevelsAndThePanelRisesOnceThePlayerIsAway()
    {
        Constants.Selected_Level = 1;
        var door = Body("Door", Vector3.zero);
        var trigger = door.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // The first door lists levels 1 and 2; the second lists only level 3, so it is not one of
        // the selected level's doors.
        door.AddComponent<DoorUnlock>().levels = new[] { 1, 2 };
        var other = Body("Door3", new Vector3(20, 0, 0));
        var shut = other.AddComponent<BoxCollider>();
        shut.isTrigger = true;
        other.AddComponent<DoorUnlock>().levels = new[] { 3 };
        var panel = Make<doorslidingscript>();
        var player = Actors.Player(new Vector3(0, 0, 4));
        // With level 1 selected the first door freezes and keeps its trigger, while the level 3
        // door's trigger is turned off.
        StandIn.Run(1.1f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, door.GetComponent<Rigidbody>().constraints);
        Assert.True(trigger.enabled);   // entry 2 does not undo level 1
        Assert.False(shut.enabled);
        Assert.Equal(0f, panel.transform.localPosition.y);

        // With the player at z 4 the panel stays at y 0; at z 6 it rises to about 1 within 4 s.
        player.transform.position = new Vector3(0, 0, 6);
        StandIn.Run(4f);
        Assert.Equal(1f, panel.transform.localPosition.y, 1);
    }
}

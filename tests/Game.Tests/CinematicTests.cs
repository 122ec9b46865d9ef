// Cinematics: the princess cutscene with its villain, the camera intro handing over to
// SmoothFollow, and the typed captions and conversations.
using UnityEngine;
using Xunit;

public class CinematicTests : GameTest
{
    /// <summary>
    /// Objects can be made inactive so that components are wired before activation runs their
    /// start-up code.
    /// </summary>
    static GameObject Obj(string name, bool active = true) { var go = new GameObject(name); go.SetActive(active); return go; }

    [Fact]
    public void PrincessCutsceneZoomsSpinsActsKillsAndLoadsTheCastleAt19Seconds()
    {
        // The stored escape level of 4 matches the Selected_Level that is asserted once the castle
        // has loaded.
        PreferenceManager.setEscapeLevel(4);
        var villain = Obj("Evil", false);
        villain.transform.position = new Vector3(5, 0, 0);
        villain.AddComponent<NavMeshAgent>();
        var evil = villain.AddComponent<EvilCinematicsActions>();
        evil.Anim = villain.AddComponent<Animator>();
        evil.particles = Obj("fire");
        evil.currentType = EvilCinematicsActions.Animtypes.WALK;
        var cine = Obj("Princess", false).AddComponent<PrincessCinematics>();
        cine.Cam = Make<Camera>("Cam");
        cine.Cam.fieldOfView = 30f;
        cine.CamParent = Obj("CamParent");
        cine.evil = evil;
        cine.Anim = Make<Animator>("PrincessModel");
        cine.fadeoverlay = cine.Cam.gameObject.AddComponent<CameraFade>();
        // The villain is activated before the princess, and only after every field on both is set.
        villain.SetActive(true);
        cine.gameObject.SetActive(true);

        // At about 2 s the fire is still off, the walking villain has sent state 1, and the field
        // of view has moved from 30 to 60.
        StandIn.Run(2.05f, 0.05f);
        Assert.False(evil.particles.activeSelf);
        Assert.Equal(1, evil.Anim.GetInteger("state"));   // WALK sends 1
        Assert.Equal(60f, cine.Cam.fieldOfView, 1);
        // After a further 4.1 s, at 6.15 s, the camera rig has turned to 200 degrees.
        StandIn.Run(4.1f, 0.05f);
        Assert.Equal(200f, cine.CamParent.transform.eulerAngles.y, 0);   // 560 is a turn and 200
        // The villain still walks at 8.85 s and is in state 3 with the fire on by 9.45 s, so the
        // change falls between those two times.
        StandIn.Run(2.7f, 0.05f);
        Assert.Equal(1, evil.Anim.GetInteger("state"));
        StandIn.Run(0.6f, 0.05f);   // 9 s in
        Assert.Equal(3, evil.Anim.GetInteger("state"));
        Assert.True(evil.particles.activeSelf);
        // By 14.45 s the princess is in state 4 and the villain has gone back to state 0.
        StandIn.Run(5f, 0.05f);
        Assert.Equal(4, cine.Anim.GetInteger("state"));
        Assert.Equal(0, evil.Anim.GetInteger("state"));
        evil.finalPos = Obj("Spot");               // (1, 0, 3) under a moved parent
        evil.finalPos.transform.position = new Vector3(1, 0, 3);
        evil.finalPos.transform.SetParent(Obj("Stage").transform);
        evil.finalPos.transform.parent.position = new Vector3(0, 0, 3);
        // The spot keeps world (1, 0, 3) when it is parented, and moving the parent to z 3 then
        // carries it to (1, 0, 6), which is where the villain is expected to stand.
        evil.MoveToFinalPosition();
        StandIn.Run(1f, 0.05f);
        // A second after the move call the princess model has dropped to y -0.1.
        Assert.Equal(-0.1f, cine.Anim.transform.position.y, 3);
        StandIn.Run(3.4f, 0.05f);
        Assert.Equal(new Vector3(1, 0, 6), evil.transform.position);
        Assert.Equal(2, evil.Anim.GetInteger("state"));   // sneak idle
        // At 18.85 s no level has loaded yet; the next 0.6 s brings in the castle, selects level 4
        // and marks the scene as gameplay.
        Assert.Equal("", Application.loadedLevelName);
        StandIn.Run(0.6f, 0.05f);   // about 19 s in
        Assert.Equal("castle medieval env", Application.loadedLevelName);
        Assert.Equal(4, Constants.Selected_Level);
        Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
        // No errors may be logged at any point of the sequence.
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void CameraIntroTypesCaptionsMovesThenFadesAndHandsTheCameraToSmoothFollow()
    {
        var player = Obj("Player");
        player.transform.position = new Vector3(0, 0, 50);
        var cam = Obj("Camera", false);
        var follow = cam.AddComponent<SmoothFollow>();
        follow.target = player.transform;
        var fade = cam.AddComponent<CameraFade>();
        var intro = cam.AddComponent<CameraIntroAnimationController>();
        intro.startingPosition = new Vector3(0, 10, 0);
        intro.textmesh = Make<TextMesh>("Caption");
        intro.UI = new[] { Obj("Joystick") };
        // There is one animation step: move to local (0, 10, 20) and turn 90 degrees over 1 s,
        // with the caption starting after a 0.5 s delay.
        intro.animationData = new[] { new AnimationSources { localPosition = new Vector3(0, 10, 20), rotataionDelta = new Vector3(0, 90, 0), time = 1f, message = "Hi there", delayForText = 0.5f } };
        Make<SingleJoyStickController>("Controls").enabled = false;
        cam.SetActive(true);

        // On the very first frame the UI is hidden, SmoothFollow is off and the back key is
        // locked.
        StandIn.Frame(0.01f);
        Assert.False(intro.UI[0].activeSelf);
        Assert.False(follow.enabled);
        Assert.True(Constants.isBackButtonDisabled);
        StandIn.Run(0.3f, 0.01f);   // 1 s over 8 letters: 0.125 s each
        Assert.Equal("Hi ", intro.textmesh.text);
        // By 1.61 s the caption has been cleared and the camera stands at the step's end position
        // and angle.
        StandIn.Run(1.3f, 0.01f);
        Assert.Equal("", intro.textmesh.text);
        Assert.Equal(new Vector3(0, 10, 20), cam.transform.localPosition);
        Assert.Equal(90f, cam.transform.eulerAngles.y, 1);

        // At 3.01 s the fade is fully dark, and follow stays off until some time before 3.21 s.
        StandIn.Run(1.4f, 0.01f);
        Assert.Equal(1f, fade.m_CurrentScreenOverlayColor.a, 2);
        Assert.False(follow.enabled);
        StandIn.Run(0.2f, 0.01f);
        Assert.True(follow.enabled);
        // By 4.01 s the UI is back and the back key is released; the fade has cleared 3 s after
        // that.
        StandIn.Run(0.8f, 0.01f);
        Assert.True(intro.UI[0].activeSelf);
        Assert.False(Constants.isBackButtonDisabled);
        StandIn.Run(3f, 0.01f);
        Assert.Equal(0f, fade.m_CurrentScreenOverlayColor.a, 2);
        // SmoothFollow keeps the camera distance behind and eases up to height above the player.
        Assert.Equal(40f, cam.transform.position.z, 1);
        Assert.Equal(5f, cam.transform.position.y, 0);
    }

    [Fact]
    public void CineStartTriggerFiresAfterSevenSecondsAndLoadsTheLoadingScene()
    {
        var cine = Obj("Cine", false);
        var anim = cine.AddComponent<Animator>();
        var script = cine.AddComponent<Cameracinematics>();
        cine.SetActive(true);
        // The trigger is checked on either side of 7 s: CineStart is still unset at 6.9 s and set
        // by 7.2 s.
        StandIn.Run(6.9f, 0.1f);
        Assert.False(anim.GetBool("CineStart"));
        StandIn.Run(0.3f, 0.1f);
        Assert.True(anim.GetBool("CineStart"));

        script.loadGamePlayScene();   // the animation's closing event
        // 0.2 s after the closing event the loading scene is loaded and the played flag is stored
        // as 1.
        StandIn.Run(0.2f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal(1, PreferenceManager.getCineMaticHasPlayed());
    }

    [Fact]
    public void PrisonCaptionTypesAtThreeHundredthsThenSwapsToTheBoatScene()
    {
        var boat = Obj("boat", false);
        var prison = Obj("prison");
        var sound = Make<AudioSource>("Sound");
        // The clip is created through Activator with nonPublic set to true, so the sound has a
        // clip to play.
        sound.clip = (AudioClip)System.Activator.CreateInstance(typeof(AudioClip), true);
        var caption = Obj("Caption", false);
        caption.AddComponent<TextMesh>().text = "Escape!!!!";   // 10 letters: 0.3 s
        var printer = caption.AddComponent<LetterByLetterPrinting>();
        printer.boatScene = boat;
        printer.prisoneScene = prison;
        printer.SoundToActive = sound.gameObject;
        caption.SetActive(true);
        // After 2.25 s the whole caption is shown but the boat is not yet on; by 2.55 s the scenes
        // have swapped, with the boat on, the prison off and the sound playing.
        StandIn.Run(2.25f, 0.01f);
        Assert.Equal("Escape!!!!", caption.GetComponent<TextMesh>().text);
        Assert.False(boat.activeSelf);
        StandIn.Run(0.3f, 0.01f);
        Assert.True(boat.activeSelf);
        Assert.False(prison.activeSelf);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void ConversationTypesOverFiveSecondsAndResumeWalksThePlayerOnThenGivesControlBack()
    {
        var player = Obj("PlayerPos");
        // The tagged position object is the one the walk-on moves; the controller sits under it as
        // a child.
        player.tag = Constants.TAG_PLAYER_POSITION;
        var controller = Obj("Player");
        controller.transform.SetParent(player.transform);
        controller.AddComponent<CharacterController>();
        controller.AddComponent<Animator>();
        var control = controller.AddComponent<Controller3DExample>();
        var door = Make<Rigidbody>("Door", "LockedDoor");
        // The door starts fully frozen, so the test can see ResumeGame unfreeze it.
        door.constraints = RigidbodyConstraints.FreezeAll;
        var joystick = Make<CNJoystick>("Joystick");
        var talk = Make<conversationscript>("Bubble");
        talk.gameObject.AddComponent<AnimateTweenUsingPositionArray>().positionTarget = new[] { Vector3.zero, Vector3.one };
        talk.textmesh = Make<TextMesh>("Text");
        talk.Joystick = joystick.gameObject;
        talk.Message = "0123456789";
        StandIn.Frame();

        // The conversation runs as a coroutine started on the script itself.
        talk.StartCoroutine(talk.StartConversation());
        StandIn.Run(1.05f, 0.05f);
        Assert.False(joystick.enabled);
        // With the first character up by 1.05 s and 0.5 s for each of the nine that follow, the
        // tenth appears by about 5.55 s, inside the 5.85 s checked.
        Assert.Equal("0", talk.textmesh.text);
        StandIn.Run(4.8f, 0.05f);   // 0.5 s a character
        Assert.Equal("0123456789", talk.textmesh.text);

        // ResumeGame frees the door at once and keeps the controller off until the walk ends.
        talk.SendMessage("ResumeGame");
        Assert.Equal(RigidbodyConstraints.None, door.constraints);
        Assert.False(control.enabled);
        StandIn.Run(2.1f, 0.05f);
        // After 2.1 s the position object has been walked to local x 140, and both the controller
        // and the joystick are back on.
        Assert.Equal(140f, player.transform.localPosition.x, 1);
        Assert.True(control.enabled);
        Assert.True(joystick.enabled);
    }

    [Fact]
    public void AfterFirstLevelMessageTypesIntoTheFirstEmptyLabelWhileTheBackKeyIsLocked()
    {
        // The screen stays inactive until it is wired; activating it locks the back key and makes
        // the scroll collider a trigger.
        var screen = Obj("AfterFirst", false);
        var tutorial = screen.AddComponent<Tank3DAfterFirstLevelPlayTutorial>();
        tutorial.scroll = Make<BoxCollider>("Scroll");
        tutorial.PlayEnforcer = Obj("PlayEnforcer", false).transform;
        // Title already holds text and Body is empty, so the message is expected to go into Body
        // while Title keeps its own text.
        var title = Make<TextMesh>("Title");
        title.text = "Mission";
        title.transform.SetParent(tutorial.PlayEnforcer);
        var body = Make<TextMesh>("Body");
        body.transform.SetParent(tutorial.PlayEnforcer);
        screen.SetActive(true);
        Assert.True(Constants.isBackButtonDisabled);
        Assert.True(tutorial.scroll.isTrigger);

        // Shortly after activation only one to three characters are in; by 7.75 s the body holds
        // the whole message as ResolveTextSize wraps it at 200.
        StandIn.Run(0.75f, 0.01f);
        Assert.InRange(body.text.Length, 1, 3);
        StandIn.Run(7f, 0.01f);   // 28 characters a second
        Assert.Equal("Mission", title.text);
        Assert.Equal(Constants.ResolveTextSize("Well done Captain! You performed remarkebaly\nas expected!\nNow start the next mission, we expect nothing\nless from you.", 200), body.text);

        // Deactivating the screen releases the back key and turns off the scroll trigger.
        screen.SetActive(false);
        Assert.False(Constants.isBackButtonDisabled);
        Assert.False(tutorial.scroll.isTrigger);
    }
}

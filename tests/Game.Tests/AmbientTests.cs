// Ambient animation and sound: spinners, ping-pong tweens, blinkers, holders, the scale
// transition and the background music kept across scenes.
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class AmbientTests : GameTest
{
    /// <summary>
    /// Obj can make an object inactive, so the tests can add a component and fill its fields before
    /// SetActive(true) wakes it with those values in place.
    /// </summary>
    static GameObject Obj(string name, bool active = true) { var go = new GameObject(name); go.SetActive(active); return go; }

    [Fact]
    public void SpinnersTurnAHundredDegreesASecondAndTheFirstAidBagPulses()
    {
        var up = Make<Rotate>();
        up.Direction = Rotate.Directions.UP;
        var bag = Make<Rotate>("Bag");
        bag.Direction = Rotate.Directions.FORWARD;
        bag.isFirstAidBag = true;
        var circular = Obj("c", false).AddComponent<RotationAnimScript>();
        circular.isCircularRotate = true;
        circular.Direction = RotationAnimScript.Directions.RIGHT;
        circular.gameObject.SetActive(true);
        var swing = Make<RotationAnimScript>("Swing");   // ping-pongs its yaw to 400 over 2 s
        var ui = Make<UIRotate>();

        // 0.5 s at 0.02 s steps is 25 frames, so 100 degrees a second gives 50. UIRotate's
        // expected 5 degrees is a tenth of that rate, and the bag reaches 1.3 at half a second and
        // is back to 1 by the full second.
        StandIn.Run(0.5f, 0.02f);
        Assert.Equal(50f, up.transform.localEulerAngles.y, 1);
        Assert.Equal(50f, bag.transform.localEulerAngles.z, 1);
        Assert.Equal(1.3f, bag.transform.localScale.x, 2);
        Assert.Equal(50f, circular.transform.localEulerAngles.x, 1);
        Assert.Equal(5f, ui.transform.localEulerAngles.z, 1);
        // A yaw of 400 over 2 s is 200 degrees a second, so half a second gives 100. Precision 0
        // rounds both values to whole degrees.
        Assert.Equal(100f, swing.transform.eulerAngles.y, 0);
        StandIn.Run(0.5f, 0.02f);
        Assert.Equal(1f, bag.transform.localScale.x, 2);
    }

    [Fact]
    public void PingPongTweensSwingBetweenTheirEndsAndThePopupWalksItsPositions()
    {
        var flare = Make<BGFlareAnimaton>();
        flare.P1 = 0f;
        flare.P2 = 10f;
        var mask = Obj("Mask", false).AddComponent<AnimateMask>();
        mask.ScalingObject = Obj("Shine");
        mask.gameObject.SetActive(true);
        var popup = Obj("Popup", false).AddComponent<animatepopup>();
        popup.positions = new[] { new Vector3(5, 0, 0), new Vector3(0, 5, 0) };
        popup.interval = 0.5f;
        popup.gameObject.SetActive(true);
        var tilt = Make<TiltObject>();
        var hanger = Make<HangerShip>();

        // After 1 s the flare is at P2 and the popup, stepping every 0.5 s, is near its second
        // stop. The later runs bring the clock to 1.7 s for the tilt and 2 s for the flare's
        // return.
        StandIn.Run(1f, 0.01f);
        Assert.Equal(10f, flare.transform.localPosition.x, 2);
        Assert.True(Vector3.Distance(new Vector3(0, 5, 0), popup.transform.localPosition) < 0.3f);   // second stop
        StandIn.Run(0.7f, 0.01f);
        Assert.Equal(280f, tilt.transform.eulerAngles.z, 0);   // -800 is 280 after wrapping
        StandIn.Run(0.3f, 0.01f);
        Assert.Equal(0f, flare.transform.localPosition.x, 2);
        StandIn.Run(1f, 0.01f);   // 3 s in
        // The hanger is checked at 3 s and again at 6.02 s, after the runs of 1.02 s and 2 s that
        // follow.
        Assert.Equal(0.35f, hanger.transform.position.y, 2);
        StandIn.Run(1.02f, 0.01f);
        Assert.Equal(9f, mask.ScalingObject.transform.localScale.x, 1);   // 1 s delay, 3 s leg
        StandIn.Run(2f, 0.01f);
        Assert.Equal(0f, hanger.transform.position.y, 2);
    }

    [Fact]
    public void ScaleAnimationShrinksFirstThenBouncesAndResetsWhenDisabled()
    {
        var pulse = Make<ScaleAnimation>();
        pulse.limit = 0.5f;
        StandIn.Run(0.5f, 0.01f);
        // With limit 0.5 the scale falls from 1 to 0.5 in the first half second and climbs back to
        // 1 by the end of the second.
        Assert.Equal(0.5f, pulse.transform.localScale.x, 2);
        StandIn.Run(0.5f, 0.01f);
        Assert.Equal(1f, pulse.transform.localScale.y, 1);
        pulse.transform.localScale = new Vector3(3, 3, 3);
        pulse.enabled = false;
        // No frame runs between disabling and this check, so the reset to one must happen in the
        // disable itself, even after the scale was set to 3.
        Assert.Equal(Vector3.one, pulse.transform.localScale);
    }

    [Fact]
    public void BlinkersStepLightsAndObjectsOnTheirTimings()
    {
        var light = Make<Light>();
        light.gameObject.AddComponent<LightBlinking>();
        var xmas = Obj("Xmas", false).AddComponent<XmasLightBlinking>();
        xmas.Lights = new[] { Obj("l0", false), Obj("l1", false), Obj("l2", false) };
        xmas.WaitValue = 0.5f;
        xmas.gameObject.SetActive(true);
        var skull = Obj("Skull", false).AddComponent<skulleyeanimat>();
        skull.eye = Obj("eye", false);
        skull.waittime = 0.3f;
        skull.gameObject.SetActive(true);

        // One 0.01 s frame is enough to turn on the first Xmas light and the skull eye. After 0.55
        // s more, past WaitValue 0.5 and waittime 0.3, the lights have stepped to the second one
        // and the eye is off.
        StandIn.Frame(0.01f);
        Assert.True(xmas.Lights[0].activeSelf);
        Assert.True(skull.eye.activeSelf);
        StandIn.Run(0.55f, 0.01f);
        Assert.False(xmas.Lights[0].activeSelf);
        Assert.True(xmas.Lights[1].activeSelf);
        Assert.False(skull.eye.activeSelf);

        // After a 1-3 s start the light dims 0.4 a tenth down to zero, then climbs back to 2.
        float low = 1f, high = 0f;
        // 600 frames of 0.01 s cover 6 s: the 1 to 3 s start, the fall and the climb. The highest
        // value is only tracked once the intensity has reached zero, so the check of 2 measures
        // the climb and not the value before dimming.
        for (int i = 0; i < 600; i++)
        {
            StandIn.Frame(0.01f);
            low = Mathf.Min(low, light.intensity);
            if (low == 0f) high = Mathf.Max(high, light.intensity);
        }
        Assert.Equal(0f, low);
        Assert.Equal(2f, high, 3);
    }

    [Fact]
    public void TankArrowsLightUpInTurnAndAllShowWhenDisabled()
    {
        var anim = Obj("Arrows", false).AddComponent<Tank3DAnimator>();
        anim.Arrows = new[] { Obj("a0").transform, Obj("a1").transform, Obj("a2").transform };
        // Four arrows a second is one step every 0.25 s, so arrow 0 is on at 0.27 s, arrow 1 at
        // 0.52 s, and the row has reset at 0.77 s.
        anim.ArrowsPerSecond = 4;
        anim.gameObject.SetActive(true);
        // The arrows are hidden on activation itself, before any frame runs.
        Assert.False(anim.Arrows[0].gameObject.activeSelf);
        StandIn.Run(0.27f, 0.01f);
        Assert.True(anim.Arrows[0].gameObject.activeSelf);
        StandIn.Run(0.25f, 0.01f);
        Assert.True(anim.Arrows[1].gameObject.activeSelf);
        StandIn.Run(0.25f, 0.01f);   // the last one resets the row
        Assert.False(anim.Arrows[0].gameObject.activeSelf || anim.Arrows[2].gameObject.activeSelf);
        anim.gameObject.SetActive(false);
        Assert.True(anim.Arrows[2].gameObject.activeSelf);
    }

    [Fact]
    public void HoldersKeepScaleRotationAndParentAndMoversBobOrbitAndSteer()
    {
        var parent = Obj("Parent");
        var keep = Obj("Keep");
        keep.transform.SetParent(parent.transform);
        keep.AddComponent<maintainLocalScale>();
        keep.AddComponent<FixedRotation>();
        var upright = Obj("Upright");
        upright.transform.SetParent(parent.transform);
        upright.AddComponent<pointToCamera>();
        var child = Obj("Child");
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(1, 0, 0);
        child.AddComponent<temp_follow>();
        parent.transform.rotation = Quaternion.Euler(0, 45, 0);
        child.transform.position = new Vector3(10, 0, 0);
        StandIn.Frame();
        // The parent's 45 degree yaw must not reach Keep or Upright: after one frame both are
        // expected to face the world axes, and Keep's local scale is expected to be 2.4.
        Assert.Equal(new Vector3(2.4f, 2.4f, 2.4f), keep.transform.localScale);
        Assert.True(Quaternion.Angle(Quaternion.identity, keep.transform.rotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.identity, upright.transform.rotation) < 0.1f);
        // With the parent turned 45 degrees, setting the child's world position rewrites its local
        // position through InverseTransformPoint. The check then ties the parent's x after one
        // frame to 10 minus that local x.
        Assert.Equal(10f - child.transform.localPosition.x, parent.transform.position.x, 3);

        var boat = Make<Boat>();
        var cube = Obj("Cube");
        cube.tag = "Cube";
        var plane = Obj("Plane", false);
        plane.transform.position = new Vector3(5, 0, 0);
        plane.AddComponent<PlaneAroundScript>();
        plane.SetActive(true);
        // 3 s at the default 1/60 s step is 180 frames. The boat's height must match 0.2 times the
        // sine of the clock at that moment.
        StandIn.Run(3f);
        Assert.InRange(boat.transform.position.y, -0.2f, 0.2f);
        Assert.Equal(0.2f * Mathf.Sin(Time.time), boat.transform.position.y, 3);
        // The plane starts at x 5, yet it is expected 2 units from the origin and off the x axis
        // after the run.
        Assert.Equal(2f, plane.transform.position.magnitude, 2);
        Assert.NotEqual(0f, plane.transform.position.z);

        var player = Obj("PlayerPos");
        // The tagged player position is expected to be parented to the ship and moved onto it in
        // the first frame.
        player.tag = Constants.TAG_PLAYER_POSITION;
        var ship = Obj("Boat", false);
        ship.transform.position = new Vector3(0, 0, 20);
        var steer = ship.AddComponent<MoveBoat>();
        steer.MovementJoystick = Make<CNJoystick>("Stick");
        ship.SetActive(true);
        StandIn.Frame();
        Assert.Equal(ship.transform, player.transform.parent);
        Assert.Equal(ship.transform.position, player.transform.position);
        StandIn.Run(1f);   // a centred stick leaves the boat still
        Assert.Equal(new Vector3(0, 0, 20), ship.transform.position);
        ship.transform.eulerAngles = new Vector3(0, 90, 0);   // turned to face +x, stick pushed ahead
        // The stick is pressed at (100, 100) for one frame and then held 100 pixels higher for 1
        // s. With a 90 degree yaw this should carry the ship from x 0 to between 23 and 26, while
        // z stays at 20.
        StandIn.MousePosition(new Vector3(100, 100, 0)); StandIn.Mouse(0, true); StandIn.Frame();
        StandIn.MousePosition(new Vector3(100, 200, 0)); StandIn.Run(1f);
        Assert.InRange(ship.transform.position.x, 23f, 26f);
        Assert.Equal(20f, ship.transform.position.z, 3);
    }

    [Fact]
    public void TransitionScaleRunsOnceCallsBackAndDestroysItselfOrPingPongs()
    {
        var once = new GameObject("Once", typeof(RectTransform)).AddComponent<TransitionScale>();
        once.to = new Vector3(2, 2, 2);
        // The checks fix the timing: half way after the 0.5 s delay at 1 s, then the full 2, one
        // callback and a destroyed object by 1.55 s.
        once.delay = 0.5f;
        once.completeAction = new UnityEvent();
        int done = 0;
        once.completeAction.AddListener(() => done++);
        var ping = new GameObject("Ping", typeof(RectTransform)).AddComponent<TransitionScale>();
        ping.to = Vector3.one;
        ping.type = TweenType.PingPong;
        ping.oneTime = false;
        ping.completeAction = new UnityEvent();
        var loop = new GameObject("Loop", typeof(RectTransform)).AddComponent<TransitionScale>();
        loop.to = Vector3.one;
        loop.runOnStart = false;
        loop.type = TweenType.Loop;
        loop.oneTime = false;
        loop.completeAction = new UnityEvent();
        int loops = 0;
        loop.completeAction.AddListener(() => loops++);
        // Loop does not run on start, so playReverse alone starts it. It is expected to reach its
        // start once by 1.55 s, with one callback, and to be part way along again.
        loop.playReverse();

        StandIn.Run(1f, 0.01f);
        Assert.Equal(1f, once.transform.localScale.x, 1);   // half way after the delay
        Assert.Equal(1f, ping.transform.localScale.x, 2);
        StandIn.Run(0.55f, 0.01f);
        Assert.Equal(new Vector3(2, 2, 2), once.transform.localScale);
        Assert.Equal(1, done);
        // A destroyed component compares equal to null through the engine's Object equality.
        Assert.True(once == null);
        Assert.InRange(ping.transform.localScale.x, 0.4f, 0.5f);   // on its way back
        Assert.Equal(1, loops);   // the reversed loop went back to the start once
        Assert.InRange(loop.transform.localScale.x, 0.4f, 0.5f);
    }

    [Fact]
    public void TextCopyFadeAndDestroyFollowTheirSources()
    {
        var source = Make<TextMesh>("Source");
        source.text = "12";
        var copy = Obj("Copy", false).AddComponent<CopyTextOnEnable>();
        copy.source = source;
        copy.destination = Make<TextMesh>("Destination");
        copy.continous = true;
        copy.gameObject.SetActive(true);
        // The copy is made on activation, with no frame in between. The continuous copy then picks
        // up "13" within 0.35 s.
        Assert.Equal("12", copy.destination.text);
        source.text = "13";
        StandIn.Run(0.35f);
        Assert.Equal("13", copy.destination.text);

        var fade = Obj("Fade", false).AddComponent<Fadein>();
        fade.colors = new[] { new Color(0, 0, 0, 1), new Color(0, 0, 0, 0) };
        fade.bg = new[] { Make<tk2dSprite>("bg") };
        fade.time = 1f;
        fade.gameObject.SetActive(true);
        var temp = Make<DestroyScript>("Spark");
        StandIn.Run(0.5f);
        // Fading from alpha 1 to 0 over time 1 gives 0.5 at half a second and 0 after 1.05 s. The
        // spark made at the same moment is expected alive at 0.5 s and gone by 1.05 s.
        Assert.Equal(0.5f, fade.bg[0].color.a, 1);
        Assert.True(temp != null);
        StandIn.Run(0.55f);
        Assert.Equal(0f, fade.bg[0].color.a, 2);
        Assert.True(temp == null);
    }

    static AudioSource Music<T>(string name) where T : MonoBehaviour
    {
        var music = Make<AudioSource>(name);
        // Passing true lets Activator use a non-public constructor to build the clip.
        music.clip = (AudioClip)System.Activator.CreateInstance(typeof(AudioClip), true);
        var host = music.gameObject.AddComponent<T>();
        // A PlayBgMusic host is pointed at its own source, so playing it plays that source.
        if (host is PlayBgMusic play) play.bgMusic = music;
        return music;
    }

    [Fact]
    public void MenuMusicStartsOnceAndIsKeptAcrossScenesWhileTheAlcatrazSceneParksIt()
    {
        var first = Music<BgMusic>("Music");
        // Only the first music object is tagged, and it is the one expected to outlive the level
        // load and keep playing.
        first.gameObject.tag = "BackGroundMusic";
        var played = Music<PlayBgMusic>("Player");
        StandIn.Frame();
        Assert.True(first.isPlaying && played.isPlaying);

        Application.LoadLevel("Menu");
        StandIn.Frame();
        Assert.True(first != null && first.isPlaying && played != null);
        var second = Music<BgMusic>("Music2");
        var played2 = Music<PlayBgMusic>("Player2");
        StandIn.Frame();
        // The pair made after the level load must stay silent while the kept music plays.
        Assert.False(second.isPlaying || played2.isPlaying);

        Make<AlcatrazSoundManager>();
        StandIn.Frame();
        // Adding the Alcatraz sound manager is expected to stop the kept music within one frame.
        Assert.False(first.isPlaying);
    }
}

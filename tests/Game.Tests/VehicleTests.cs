// Tank and ship controls: the chosen tank with its upgrades, the four control schemes, turret
// aim, fire buttons, air strike, SAM surfacing and the workshop's drag rotation.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its scene from fresh GameObjects, drives it with StandIn input, frames and
/// timed runs, and then checks component fields, transforms and static counters. Tests share the
/// GameTest base helpers Make, Field and SetField.
/// </summary>
public class VehicleTests : GameTest
{
    // A tank as the gameplay scene holds it: six (heavy) wheels, turret, and all four schemes off.
    static ShipController Tank(string name, System.Type scheme = null)
    {
        // The PlayerTank tag is what the encounter trigger and the fire buttons look for. The
        // encounter test's tank collider carries the same tag.
        var go = new GameObject(name) { tag = "PlayerTank" };
        // Components added to an inactive object do not wake until it is activated. That lets the
        // wheels, turret and scheme references be wired before any controller code reads them.
        go.SetActive(false);
        go.AddComponent<Rigidbody>();
        // The fire-button test later checks that this clip plays after a guided shot.
        go.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("rocket");
        go.AddComponent<HealthController>();
        var tank = go.AddComponent<ShipController>();
        // Each wheel is handed to SetField under its own name. That is why the tests can later
        // read it back as Field<WheelCollider>(tank, "leftFront").
        foreach (var w in new[] { "leftFront", "leftMiddle", "leftBack", "rightFront", "rightMiddle", "rightBack" })
        {
            var wheel = new GameObject(w).AddComponent<WheelCollider>();
            wheel.mass = 1000f;
            wheel.transform.parent = go.transform;
            SetField(tank, w, wheel);
        }
        tank.toFollow = new GameObject("Turret");
        tank.toFollow.transform.parent = go.transform;
        // All four scheme controllers are always present, as the control switcher expects. The
        // order matches the switcher's cycle that the first test walks through.
        foreach (var t in new[] { typeof(KeyBoardController), typeof(DoubleJoyStickController), typeof(touchController), typeof(SingleJoyStickController) })
        {
            var c = (MonoBehaviour)go.AddComponent(t);
            SetField(c, "Tank", tank);
            // Only the requested scheme is enabled. With a null scheme, none is, leaving the
            // choice to PlayerController.
            c.enabled = t == scheme;
        }
        // Without a scheme the tank stays inactive, so PlayerController decides which of its ships
        // to show.
        go.SetActive(scheme != null);
        return tank;
    }

    /// <summary>
    /// Holds exactly the given fingers for one frame. Hold() with no arguments is a frame with
    /// every finger lifted.
    /// </summary>
    static void Hold(params Touch[] touches) { StandIn.Touches(touches); StandIn.Frame(); }
    static Touch Finger(int id, float x, float y, TouchPhase phase) { return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase }; }

    [Fact]
    public void ChosenTankTakesItsUpgradesAndTheSingleJoystickDrivesItAndTurnsTheTurret()
    {
        // Gun 2 selects the second ship, PlayerShips[1]. Its upgrades are stored under key 1, as
        // the assertions below bear out.
        PreferenceManager.setSelectedGun(2);
        PreferenceManager.setAirGunStability(1, 150f);
        PreferenceManager.setAirGunZoom(1, 1.5f);
        PreferenceManager.setAirGunCapacity(1, 100f);
        var fire = Make<tempEvent>("HUDCamera");
        Make<Tank3DSoundManager>().TankMove = Make<AudioSource>();
        Make<CNJoystick>();
        var go = new GameObject("Players");
        // Kept inactive until every reference is assigned, so PlayerController's start-up code
        // sees a complete setup.
        go.SetActive(false);
        var pc = go.AddComponent<PlayerController>();
        pc.PlayerShips = new[] { Tank("Tank1"), Tank("Tank2") };
        pc.ShipCamera = Make<SmoothFollow>().gameObject;
        pc.controlSwitcher = Make<TmpJoyControl>();
        pc.controlSwitcher.controlName = Make<UILabel>();
        pc.controlSwitcher.SingleJoystick = new GameObject("SingleJoystick");
        pc.controlSwitcher.DoubleJoystick = new GameObject("DoubleJoystick");
        go.SetActive(true);
        StandIn.Frame();

        var tank = pc.PlayerShips[1];
        Assert.False(pc.PlayerShips[0].gameObject.activeSelf);
        // The health equals the stability value saved for gun 1. The expected rate of fire equals
        // the value saved by setAirGunZoom.
        Assert.Equal(150f, tank.GetComponent<HealthController>().health);
        Assert.Equal(1.5f, fire.rateOfFire);
        Assert.Equal(600f, tank.forwardTorque);
        Assert.Equal(tank.toFollow.transform, pc.ShipCamera.GetComponent<SmoothFollow>().target);
        Assert.Equal("Control: 1 Joysticks", pc.controlSwitcher.controlName.text);
        Assert.True(tank.GetComponent<SingleJoyStickController>().enabled);
        Assert.True(pc.controlSwitcher.SingleJoystick.activeSelf);

        // One finger on the left side, dragged 100 px upward over three frames, is expected to
        // spin the wheels forward.
        Hold(Finger(0, 200, 200, TouchPhase.Began));
        for (int i = 0; i < 3; i++) Hold(Finger(0, 200, 300, TouchPhase.Moved));
        Assert.True(Field<WheelCollider>(tank, "leftMiddle").rpm > 0f);
        // An empty frame lifts the driving finger before the turret finger comes down.
        Hold();
        // Fingers on the right side at x = 1000 steer the turret rather than the hull.
        Hold(Finger(1, 1000, 300, TouchPhase.Began));
        Hold(Finger(1, 1160, 300, TouchPhase.Moved));
        Assert.Equal(0.25f, tank.toFollow.transform.eulerAngles.y, 3);   // 160 px of a 320 px quarter screen: half of 0.5 degree
        // A canceled finger, with another still down, lets the next one turn the turret.
        Hold(Finger(1, 1160, 300, TouchPhase.Canceled), Finger(2, 200, 200, TouchPhase.Stationary));
        // Finger 3 adds another 160 px drag, so the turret reaches 0.25 + 0.25 = 0.5 degrees.
        Hold(Finger(2, 200, 200, TouchPhase.Stationary), Finger(3, 1000, 300, TouchPhase.Began));
        Hold(Finger(2, 200, 200, TouchPhase.Stationary), Finger(3, 1160, 300, TouchPhase.Moved));
        Assert.Equal(0.5f, tank.toFollow.transform.eulerAngles.y, 3);

        // Clicks go on from the one joystick: keyboard, two joysticks, touch, one joystick.
        string[] labels = { "Control: Keyboard", "Control: 2 Joysticks", "Control: Touch", "Control: 1 Joysticks" };
        System.Type[] schemes = { typeof(KeyBoardController), typeof(DoubleJoyStickController), typeof(touchController), typeof(SingleJoyStickController) };
        for (int i = 0; i < 4; i++)
        {
            // OnClick is sent as a message, as a UI click would be. Each click moves one step
            // through the four-scheme cycle.
            pc.controlSwitcher.SendMessage("OnClick");
            Assert.Equal(labels[i], pc.controlSwitcher.controlName.text);
            foreach (var s in schemes) Assert.Equal(s == schemes[i], ((Behaviour)tank.GetComponent(s)).enabled);
            // The on-screen joystick objects are shown only for their own scheme. The double one
            // is shown on the second click, the single one on the fourth.
            Assert.Equal(i == 1, pc.controlSwitcher.DoubleJoystick.activeSelf);
            Assert.Equal(i == 3, pc.controlSwitcher.SingleJoystick.activeSelf);
        }
    }

    [Fact]
    public void KeyboardDrivesSteersTurnsTheTurretAndFireShakesTheCamera()
    {
        var tank = Tank("Tank", typeof(KeyBoardController));
        var holder = Make<CameraEffects>("Holder", "cameraholder");
        Make<Camera>().transform.parent = holder.transform;
        var left = Field<WheelCollider>(tank, "leftFront");
        var right = Field<WheelCollider>(tank, "rightFront");

        // StandIn.Run takes a total time and a step. 0.06 s in 0.02 s steps gives three physics
        // steps of input.
        StandIn.Key(KeyCode.UpArrow, true);
        StandIn.Run(0.06f, 0.02f);
        Assert.Equal(500f, left.motorTorque);
        StandIn.Key(KeyCode.UpArrow, false);
        StandIn.Key(KeyCode.RightArrow, true);
        StandIn.Run(0.06f, 0.02f);
        // Turning right drives the two sides in opposite directions, +525 on the left and -500 on
        // the right, so the tank turns in place.
        Assert.Equal(525f, left.motorTorque);
        Assert.Equal(-500f, right.motorTorque);
        StandIn.Key(KeyCode.RightArrow, false);
        StandIn.Key(KeyCode.A, true);
        StandIn.Run(0.08f, 0.02f);
        // With no arrow held, the motor torque drops back to 0 even while A turns the turret.
        Assert.Equal(0f, left.motorTorque);
        // eulerAngles.y stays within [0, 360), so a 2-degree turn to the left reads as 358.
        Assert.Equal(358f, tank.toFollow.transform.eulerAngles.y, 3);

        StandIn.Key(KeyCode.Space, true);
        StandIn.Frame();
        // Firing with Space shakes the camera holder away from its rest position. Half a second
        // later it is back at zero.
        Assert.NotEqual(Vector3.zero, holder.transform.localPosition);
        StandIn.Run(0.5f);
        Assert.Equal(Vector3.zero, holder.transform.localPosition);
        var zoom = Make<tempEvent>();
        // zoom() toggles the field of view: 60 goes to 30, then back to 60.
        zoom.zoom();
        Assert.Equal(30f, holder.GetComponentInChildren<Camera>().fieldOfView);
        zoom.zoom();
        Assert.Equal(60f, holder.GetComponentInChildren<Camera>().fieldOfView);
    }

    [Fact]
    public void TouchLeftHalfDrivesRightHalfTurnsTurretAndNoLeftTouchStops()
    {
        var tank = Tank("Tank", typeof(touchController));
        var wheel = Field<WheelCollider>(tank, "leftFront");
        // The left finger at x = 300 drives the hull, and the right finger at x = 900 aims the
        // turret.
        Hold(Finger(0, 300, 300, TouchPhase.Began), Finger(1, 900, 300, TouchPhase.Began));
        Hold(Finger(0, 300, 350, TouchPhase.Moved), Finger(1, 830, 300, TouchPhase.Moved));
        Hold(Finger(0, 300, 350, TouchPhase.Moved), Finger(1, 830, 300, TouchPhase.Moved));
        Assert.Equal(500f, wheel.motorTorque);
        // The right finger dragged 70 px to the left turns the turret 1 degree left, which reads
        // as 359.
        Assert.Equal(359f, tank.toFollow.transform.eulerAngles.y, 3);

        // Once the left finger ends, the remaining right finger keeps turning the turret, another
        // degree to 358.
        Hold(Finger(0, 300, 350, TouchPhase.Ended), Finger(1, 830, 300, TouchPhase.Moved));
        Hold(Finger(1, 830, 300, TouchPhase.Moved));   // the right finger is now first in the list
        Assert.Equal(358f, tank.toFollow.transform.eulerAngles.y, 3);
        Hold(Finger(1, 830, 300, TouchPhase.Ended));
        // Two frames with no fingers at all are needed before the expected torque of 0 holds.
        Hold();
        Hold();
        Assert.Equal(0f, wheel.motorTorque);
    }

    [Fact]
    public void FireButtonsFireEveryPlayerTankAndReload()
    {
        var tank = Tank("Tank", typeof(KeyBoardController));
        var fire = Make<tempEvent>("HUDCamera");
        var bar = Make<UISprite>();
        SetField(fire, "reloadBar", bar);
        int guided = 0;
        // Counts every raise of the static OnGuidedFire event, which the test subscribes to before
        // any press.
        tempEvent.OnGuidedFire += () => guided++;

        fire.fireGuidedButton();
        Assert.True(tank.GetComponent<AudioSource>().isPlaying);
        fire.fireButton();
        // A normal shot empties the reload bar. At 1.5 s it is half full, so a full reload takes
        // about 3 s.
        Assert.Equal(0f, bar.fillAmount);
        StandIn.Run(1.5f);
        Assert.Equal(0.5f, bar.fillAmount, 1);
        StandIn.Run(1.6f);
        // canFire is private, so it is read through Field after the 3.1 s reload.
        Assert.True(Field<bool>(fire, "canFire"));
        fire.fireGuidedButton();
        // Only one of the two guided presses so far raises OnGuidedFire. A press after 7 more
        // seconds raises it again.
        Assert.Equal(1, guided);
        StandIn.Run(7f);
        fire.fireGuidedButton();
        Assert.Equal(2, guided);
    }

    [Fact]
    public void TurretLocksOnAnEnemyAheadAndTheLockLapses()
    {
        Make<Camera>("Cam", "MainCamera");
        var aim = Make<TurretAimScript>();
        aim.AimSprite = new GameObject("Aim");
        var enemy = Make<BoxCollider>("Enemy", "EnemyTank");
        // The enemy sits 50 units straight ahead of the main camera at the origin, so the aim
        // sprite is expected at the screen centre (640, 360).
        enemy.transform.position = new Vector3(0, 0, 50);
        StandIn.Frame();
        Assert.Equal(enemy.gameObject, TurretAimScript.getTargettedShip());
        Assert.Equal(new Vector3(640, 360, 0), aim.AimSprite.transform.localPosition);

        enemy.transform.position = new Vector3(100, 0, 50);
        // After moving 100 units sideways and 0.3 s passing, the lock is expected to lapse and the
        // sprite to sit at (-200, 0, 0).
        StandIn.Run(0.3f);
        Assert.Null(TurretAimScript.getTargettedShip());
        Assert.Equal(new Vector3(-200, 0, 0), aim.AimSprite.transform.localPosition);
    }

    [Fact]
    public void AirStrikeJetDropsItsBombsOverThePlayerAndReportsCompletion()
    {
        var bomb = new GameObject("Bomb");
        bomb.AddComponent<MeshRenderer>();
        bomb.AddComponent<AudioSource>();
        var strike = new GameObject("Strike").AddComponent<AirStrikeScript>();
        strike.bombPrefab = bomb.AddComponent<AirStrikeBomb>();
        strike.bombPrefab.particles = new GameObject("Blast").AddComponent<ParticleEmitter>();
        strike.bombPrefab.particles.gameObject.AddComponent<SphereCollider>();
        strike.bombPrefab.particles.transform.parent = bomb.transform;
        // Made an asset so the strike can pool copies of it. The first frame is expected to fill
        // the pool with ten bombs.
        StandIn.MakeAsset(bomb);
        strike.player = new GameObject("Player");
        strike.player.transform.position = new Vector3(0, 0, 21);   // not on a 100/60 step of the jet
        strike.jet = new GameObject("Jet");
        strike.jet.transform.position = new Vector3(0, 30, 0);
        bool done = false;
        AirStrikeScript.OnAirstrikeComplete += () => done = true;
        StandIn.Frame();
        Assert.Equal(10, ObjectPool.Count(strike.bombPrefab));

        strike.launchStrike();
        StandIn.Run(2f);
        var blasts = Object.FindObjectsOfType<AirStrikeBomb>();
        Assert.Equal(10, blasts.Length);
        // All ten bombs are out within 2 s. Each one is emitting its blast and lies below a height
        // of 1.
        Assert.All(blasts, b => Assert.True(b.particles.emit && b.transform.position.y < 1f));
        StandIn.Run(3.5f);
        Assert.True(done);
        Assert.False(strike.jet.activeSelf);
        // After completion the jet is hidden and all ten bombs are back in the pool.
        Assert.Equal(10, ObjectPool.Count(strike.bombPrefab));
    }

    [Fact]
    public void SamSurfacesThenSinksAfterItsWait()
    {
        var sam = Make<SAMSurfaceHandler>();
        sam.navMeshAgent = sam.gameObject.AddComponent<NavMeshAgent>();
        int calls = 0;
        sam.bringToSurface(() => calls++);
        StandIn.Run(3f);
        // The surfacing callback fires between 3 and 3.5 s after the call, not before.
        Assert.Equal(0, calls);
        StandIn.Run(0.5f);
        Assert.Equal(1, calls);
        sam.hideUnderWater(() => calls++);
        StandIn.Run(25f);
        // 25 s after hideUnderWater the agent is still at an offset of 2. By 33 s it has sunk to
        // -2.5 and the callback has run.
        Assert.Equal(2f, sam.navMeshAgent.baseOffset, 1);
        StandIn.Run(8f);
        Assert.Equal(2, calls);
        Assert.Equal(-2.5f, sam.navMeshAgent.baseOffset, 1);
    }

    [Fact]
    public void WorkshopDragsTurnTheTankAndSpinTheTouchedModel()
    {
        var go = new GameObject("Workshop");
        go.SetActive(false);
        var handler = go.AddComponent<WorkshopTouchHandler>();
        handler.drag = go.AddComponent<DragRecognizer>();
        handler.workShopCam = new GameObject("Cam");
        go.SetActive(true);
        // Holds the left mouse button through the drag, the way the drag recognizer reads it.
        StandIn.Mouse(0, true);
        StandIn.MousePosition(new Vector3(100, 100, 0)); StandIn.Frame();
        StandIn.MousePosition(new Vector3(160, 100, 0)); StandIn.Frame();
        Assert.Equal(7f, go.transform.eulerAngles.y, 2);   // 60 px * 1/60 s * sensitivity 7
        // After disableTouchHandler, a further 100 px drag leaves the rotation at 7 degrees.
        handler.disableTouchHandler();
        StandIn.MousePosition(new Vector3(260, 100, 0)); StandIn.Frame();
        Assert.Equal(7f, go.transform.eulerAngles.y, 2);
        StandIn.Mouse(0, false); StandIn.Frame();

        var cam = Make<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        var model = Make<BoxCollider>("Model");
        var spin = model.gameObject.AddComponent<TouchDragRotate>();
        spin.targetRigidBody = model.gameObject.AddComponent<Rigidbody>();
        spin.Cam = cam;
        StandIn.MousePosition(new Vector3(640, 360, 0));
        StandIn.Mouse(0, true); StandIn.Frame();
        // Pressing on the model turns its collider off while it is dragged. Releasing turns it
        // back on.
        Assert.False(model.enabled);
        StandIn.MousePosition(new Vector3(600, 360, 0)); StandIn.Frame();
        StandIn.Mouse(0, false); StandIn.Frame();
        Assert.True(model.enabled);
        // After release the model keeps spinning, passing 1 degree within 0.2 s. The 40 px
        // leftward drag hands the spin to its rigidbody.
        StandIn.Run(0.2f);
        Assert.True(model.transform.eulerAngles.y > 1f);
        Assert.Equal(new[] { model.gameObject }, spin.GetTouchedGameObjs(new Vector3(640, 360, 0)));
    }

    [Fact]
    public void EncounterTriggersOnceAndDebugButtonsTuneCameraAndSky()
    {
        int met = -1, times = 0;
        // Assigned with = rather than +=, so this handler replaces any handler left by another
        // test.
        Tank3DEncounter.OnTankEncounter = id => { met = id; times++; };
        var spot = Make<Tank3DEncounter>();
        spot.Id = 4;
        spot.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var tank = Make<BoxCollider>("Tank", "PlayerTank");
        tank.gameObject.AddComponent<Rigidbody>();
        // The tank collider sits inside the trigger at the origin. Id 4 is reported and the
        // encounter component disables itself.
        StandIn.Run(0.05f);
        Assert.Equal(4, met);
        Assert.False(spot.enabled);
        tank.transform.position = new Vector3(50, 0, 0); StandIn.Frame();
        tank.transform.position = Vector3.zero; StandIn.Frame();   // back in: no second encounter
        Assert.Equal(1, times);

        var labels = Make<tmpCamControl>();
        labels.heightLabel = Make<UILabel>().gameObject;
        labels.distanceLabel = Make<UILabel>().gameObject;
        // One click each on incD and decH is expected to move the distance to 10.1 and the height
        // to 4.9.
        Make<TempCamEventList>("incD").SendMessage("OnClick");
        Make<TempCamEventList>("decH").SendMessage("OnClick");
        var sky = Make<TempEnvColor>();
        sky.matOcean = sky.matSkybox = Resources.Load<Material>("Sky");
        sky.dispName = Make<UILabel>();
        StandIn.Frame();
        Assert.Equal("dist: 10.1", labels.distanceLabel.GetComponent<UILabel>().text);
        Assert.Equal("height: 4.9", labels.heightLabel.GetComponent<UILabel>().text);
        Assert.Equal("sunny", sky.dispName.text);
        // Five clicks step the sky from sunny to night.
        for (int i = 0; i < 5; i++) sky.SendMessage("OnClick");
        Assert.Equal("night", sky.dispName.text);
    }
}

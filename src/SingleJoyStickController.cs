/*
 * Feeds the joystick deflection to ShipController.ControlChanged every frame and starts or stops
 * the tank move sound. It also turns the turret from horizontal drags. In the editor the drag
 * comes from the mouse. On a device the first new touch that is not the joystick's finger is
 * claimed and tracked by fingerId until it ends. Each frame's x movement becomes a turret factor.
 * The factor is applied to the tank and also broadcast through the static OnTurnTurretLeft and
 * OnTurnTurretRight actions.
 */
using UnityEngine;
using System;

public class SingleJoyStickController : MonoBehaviour {
	/// <summary>
	/// The dead zone on the vertical axis inside which a steady stick stops the move sound.
	/// </summary>
	private const float touchForce = .1f;
	private const float touchX = 60f;
	private const float touchY = 50f;
	private const float turretTorque = 15f;
	/*  
	* Joystick Plugin
	*/
	public CNJoystick joystick;
	/// <summary>
	/// A value of -1 means no finger is claimed for turret dragging.
	/// </summary>
	private int myFingerId = -1;
    public static Action<float> OnTurnTurretLeft = delegate {};
    public static Action<float> OnTurnTurretRight = delegate {};
    /*
	* Tank Control
	*/
	public ShipController Tank;
	public GameObject TankBody;
	private GameObject turret;

	private float turretY;

    private bool isJoystickTouch;
    private Touch joystickFinger;

    private Vector3 DragVector;
    private float PreviousY;
    private float PreviousX;
    private float DirectionX;
    private float DirectionY;

    private Tank3DSoundManager soundManager;
    private float lastVal;

    private Vector3 lastTouchPosition;
    private bool isMouseDown;

    private void OnFingerLifted() {
        isJoystickTouch = false;
    }

    private void OnFingerTouched() {
        isJoystickTouch = true;
    }

    /// <summary>
    /// If the joystick's finger is the one claimed for the turret, the claim is released so one
    /// finger does not drive both.
    /// </summary>
    private void OnTouchReference(Touch joyTouch) {
        joystickFinger = joyTouch;
        if (myFingerId == joyTouch.fingerId) {
            myFingerId = -1;
        }
    }

    void OnEnable() {
        if (joystick == null) {
            joystick = GameObject.FindObjectOfType<CNJoystick>();
        }
        if (joystick == null)
        {
            return;
        }
    }

    void OnDisable()
    {
        if (joystick == null)
        {
            return;
        }
    }

    public void ResetControls()
    {
        OnEnable();
    }

    private void OnMove(Vector3 dragVector) {
        DragVector = dragVector;
    }

	// Use this for initialization
	void Start () {
		turret = Tank.toFollow;
		turretY = turret.transform.rotation.eulerAngles.y;
        soundManager = FindObjectOfType<Tank3DSoundManager>();
        // Replaces any joystick assigned in the inspector with the first CNJoystick found.
        this.joystick = FindObjectOfType<CNJoystick>();
        
	}

	// Update is called once per frame
	void Update () {
        // The joystick's deflection is the drag that drives the tank.
        if (joystick != null)
            OnMove(new Vector3(joystick.GetAxis("Horizontal"), joystick.GetAxis("Vertical"), 0f));
        // With no joystick, DragVector stays zero, so ControlChanged gets zero drive.
        Tank.ControlChanged(DragVector);
        // Any change in the axis plays the sound, and Play does nothing if it is already looping.
        // A steady value inside the dead zone stops it. For example, releasing the stick from 0.8
        // to 0 plays for one frame, then 0 equals 0 and the sound stops.
        if (lastVal == DragVector.y)
        {
            if (lastVal < touchForce && lastVal > -0.1f)
            {
                soundManager.Stop(Tank3DSoundManager.Sound.TankMove);
            }
            else
            {
                soundManager.Play(Tank3DSoundManager.Sound.TankMove);
            }
        }
        else
        {
            soundManager.Play(Tank3DSoundManager.Sound.TankMove);
        }
        lastVal = DragVector.y;
        // Cleared each frame so a stale deflection does not carry over when no joystick is found.
        DragVector = Vector3.zero;

        Vector3 input = Vector3.zero;

        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMouseDown = true;
                lastTouchPosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0) && isMouseDown)
            {
                isMouseDown = false;
            }

            // A mouse drag turns the turret only while the joystick is not being touched.
            if (isMouseDown && !isJoystickTouch)
            {
                // The per-frame pointer movement in pixels.
                input = Input.mousePosition - lastTouchPosition;
                lastTouchPosition = Input.mousePosition;
            }
        }
        else
        {
            int touchCount = Input.touchCount;

            if (touchCount > 0)
            {
                if (myFingerId == -1)
                {
                    for (int i = 0; i < touchCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        if (isJoystickTouch && touch.fingerId == joystickFinger.fingerId)
                        {
                            continue;
                        }
                        // Only a touch that starts this frame can be claimed, so a finger already
                        // resting on the screen is not picked up.
                        if (touch.phase == TouchPhase.Began)
                        {
                            isMouseDown = true;
                            lastTouchPosition = touch.position;
                            myFingerId = touch.fingerId;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < touchCount; i++)
                    {                        
                        Touch touch = Input.GetTouch(i);
                        if (isJoystickTouch && touch.fingerId == joystickFinger.fingerId)
                        {
                            continue;
                        }
                        // The claim ends when its finger lifts or the touch is cancelled.
                        if (myFingerId == touch.fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                        {
                            isMouseDown = false;
                            myFingerId = -1;
                            break;
                        }
                    }
                    if (myFingerId != -1)
                    {
                        // Touch indices can change between frames, so the claimed finger is looked
                        // up by id each frame.
                        int index = this.FindMyFingerId();
                        Vector3 nextVal = Input.GetTouch(index).position;
                        input = nextVal - lastTouchPosition;
                        lastTouchPosition = nextVal;
                    }
                }
            }
            else
            {
                isMouseDown = false;
                myFingerId = -1;
            }
        }
        // Movements of 1 pixel or less are ignored.
        if (input.x > 1 || input.x < -1)
        {
            if (input.x > 0)
            {
                // A drag of a quarter of the screen width maps to a factor of 1. For example, a
                // width of 1200 and a move of 150 give 0.5, and the factor is clamped to 1.
                float axis = Mathf.Clamp(input.x / (Screen.width / 4f), 0, 1f);
                Tank.turnTurretRight(axis);
                OnTurnTurretRight(axis);
            }
            else
            {
                float axis = Mathf.Clamp(input.x / (Screen.width / 4f), -1f, 0);
                // The tank gets the positive magnitude, while the event receives the negative
                // value.
                Tank.turnTurretLeft(-axis);
                OnTurnTurretLeft(axis);
            }   
        }
	}

    /// <summary>
    /// Returns the current index of the claimed finger, or -1 if it is not among the touches.
    /// </summary>
    private int FindMyFingerId()
    {
        int length = Input.touchCount;
        for (int i = 0; i < length; i++)
        {
            if (Input.GetTouch(i).fingerId == myFingerId)
            {
                return i;
            }
        }
        return -1;
    }
}

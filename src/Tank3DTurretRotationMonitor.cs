/*
 * Detects that the player has learned to turn the turret: turn amounts from
 * SingleJoyStickController are summed, first to the left and then to the right. Each side raises
 * its static event once, when its sum passes 0.25 in its direction.
 */
using UnityEngine;

public class Tank3DTurretRotationMonitor : MonoBehaviour
{
    /// <summary>
    /// Both events start as empty delegates, so they can be invoked with no subscribers.
    /// </summary>
    public static System.Action OnLeftDone = () => { };
    public static System.Action OnRightDone = () => { };

    private float LearnThreshold = 0.25f;
    private float Left;
    private float Right;
    private bool IsLeftDone;
    private bool IsRightDone;

    private void OnEnable()
    {
        SingleJoyStickController.OnTurnTurretLeft += OnTurnTurretLeft;
        SingleJoyStickController.OnTurnTurretRight += OnTurnTurretRight;
    }

    private void OnDisable()
    {
        SingleJoyStickController.OnTurnTurretLeft -= OnTurnTurretLeft;
        SingleJoyStickController.OnTurnTurretRight -= OnTurnTurretRight;
    }

    private void Start()
    {}

    private void Update()
    {}

    void OnTurnTurretLeft(float angle)
    {
        if (IsLeftDone)
            return;

        Left += angle;

        // The left step completes only once the sum drops below -0.25; for example, three turns of
        // -0.1 give -0.3.
        if (Left < -1 * LearnThreshold)
        {
            IsLeftDone = true;
            Right = 0;
            OnLeftDone();
        }
    }

    void OnTurnTurretRight(float angle)
    {
        // Right turns before the left step is complete are ignored, so the right sum counts only
        // turns made after it.
        if (!IsLeftDone)
            return;

        if (IsRightDone)
            return;

        Right += angle;
        if (Right > LearnThreshold)
        {
            IsRightDone = true;
            OnRightDone();
        }
    }
}

// Stand-in for the FingerGestures drag recognizer: it follows the first touch (or the mouse) of
// the engine stand-in's Input and raises OnGesture each frame a started drag moves.
using System;
using UnityEngine;

public class DragGesture
{
    public Vector2 Position;
    public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour
{
    // Pixels the finger must move before a press counts as a drag.
    public float MoveTolerance = 5f;
    public event Action<DragGesture> OnGesture;

    bool pressed, dragging;
    Vector2 start, last;

    void Update()
    {
        Vector2 pos;
        if (!Pointer(out pos))
        {
            pressed = dragging = false;
            return;
        }
        if (!pressed)
        {
            pressed = true;
            start = last = pos;
            return;
        }
        if (!dragging && (pos - start).sqrMagnitude < MoveTolerance * MoveTolerance) return;
        dragging = true;
        Vector2 delta = pos - last;
        last = pos;
        if (delta.x == 0f && delta.y == 0f) return;
        if (OnGesture != null) OnGesture(new DragGesture { Position = pos, DeltaMove = delta });
    }

    static bool Pointer(out Vector2 pos)
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            pos = t.position;
            return t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
        }
        pos = Input.mousePosition;
        return Input.GetMouseButton(0);
    }
}

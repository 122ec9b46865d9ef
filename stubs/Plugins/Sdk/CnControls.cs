// Stand-in for the CN Controls joystick plug-in (old global-namespace CNJoystick/CNAbstractController
// and the newer CnControls.CnInputManager): a virtual stick driven by the touches and mouse of the
// engine stand-in's Input. Nothing is drawn.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
    // Part of the screen (fractions of width and height) where a finger can take the stick.
    public Rect TouchZone = new Rect(0f, 0f, 0.5f, 1f);
    // Drag distance in pixels that gives a full deflection.
    public float DragRadius = 100f;

    protected Vector2 axes;

    // "Horizontal" and "Vertical" give the deflection, each within -1..1.
    public float GetAxis(string axisName)
    {
        if (axisName == "Horizontal") return axes.x;
        if (axisName == "Vertical") return axes.y;
        Debug.LogError("CNAbstractController: unknown axis " + axisName);
        return 0f;
    }

    protected bool InZone(Vector2 screenPoint)
    {
        if (Screen.width <= 0 || Screen.height <= 0) return true;
        return TouchZone.Contains(new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height));
    }
}

public class CNJoystick : CNAbstractController
{
    const int MouseFinger = -2;
    bool disabled;
    int finger = -1;
    Vector2 origin;

    // Hides the stick: it lets go of its finger, centres and takes no input until Enable.
    public void Disable()
    {
        disabled = true;
        Release();
    }

    public void Enable()
    {
        disabled = false;
    }

    void OnDisable()
    {
        Release();
    }

    void Release()
    {
        finger = -1;
        axes = default(Vector2);
    }

    void Update()
    {
        if (disabled) return;
        Vector2 pos;
        if (!FingerPosition(out pos))
        {
            Release();
            return;
        }
        Vector2 drag = (pos - origin) / Math.Max(DragRadius, 1f);
        float length = Mathf.Sqrt(drag.sqrMagnitude);
        axes = length > 1f ? drag / length : drag;
    }

    // Follows the finger (or mouse) it holds, or takes a new one that goes down in the zone;
    // false when no finger holds the stick.
    bool FingerPosition(out Vector2 pos)
    {
        pos = default(Vector2);
        if (finger == MouseFinger)
        {
            if (!Input.GetMouseButton(0)) return false;
            pos = Input.mousePosition;
            return true;
        }
        if (finger >= 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if (t.fingerId != finger) continue;
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) return false;
                pos = t.position;
                return true;
            }
            return false;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (t.phase == TouchPhase.Began && InZone(t.position))
            {
                finger = t.fingerId;
                origin = pos = t.position;
                return true;
            }
        }
        if (Input.touchCount == 0 && Input.GetMouseButtonDown(0) && InZone(Input.mousePosition))
        {
            finger = MouseFinger;
            origin = pos = Input.mousePosition;
            return true;
        }
        return false;
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
        // The axis of the first active stick that is deflected on it, else 0.
        public static float GetAxis(string axisName)
        {
            foreach (var c in UnityEngine.Object.FindObjectsOfType<CNAbstractController>())
            {
                if (!c.enabled) continue;
                float v = c.GetAxis(axisName);
                if (v != 0f) return v;
            }
            return 0f;
        }
    }
}

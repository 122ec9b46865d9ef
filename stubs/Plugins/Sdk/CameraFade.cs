// Stand-in for the CameraFade script (a screen overlay colour faded over time): a component that
// moves its current overlay colour towards the target each frame; nothing is drawn.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public Color m_CurrentScreenOverlayColor = new Color(0f, 0f, 0f, 0f);
    public Color m_TargetScreenOverlayColor = new Color(0f, 0f, 0f, 0f);
    // Change per second of each channel during the fade.
    public Color m_DeltaColor = new Color(0f, 0f, 0f, 0f);

    // Sets the overlay colour at once (the target is left as it is).
    public void SetScreenOverlayColor(Color newScreenOverlayColor)
    {
        m_CurrentScreenOverlayColor = newScreenOverlayColor;
    }

    // Fades from the current colour to the given one over fadeDuration seconds (at once if not above 0).
    public void StartFade(Color newScreenOverlayColor, float fadeDuration)
    {
        m_TargetScreenOverlayColor = newScreenOverlayColor;
        if (fadeDuration <= 0f)
        {
            m_CurrentScreenOverlayColor = newScreenOverlayColor;
            m_DeltaColor = new Color(0f, 0f, 0f, 0f);
            return;
        }
        Color c = m_CurrentScreenOverlayColor, t = newScreenOverlayColor;
        m_DeltaColor = new Color((t.r - c.r) / fadeDuration, (t.g - c.g) / fadeDuration, (t.b - c.b) / fadeDuration, (t.a - c.a) / fadeDuration);
    }

    void Update()
    {
        Color c = m_CurrentScreenOverlayColor, t = m_TargetScreenOverlayColor, d = m_DeltaColor;
        float dt = Time.deltaTime;
        m_CurrentScreenOverlayColor = new Color(Step(c.r, t.r, d.r * dt), Step(c.g, t.g, d.g * dt), Step(c.b, t.b, d.b * dt), Step(c.a, t.a, d.a * dt));
    }

    // Moves value towards target by the size of step, without passing it.
    static float Step(float value, float target, float step)
    {
        float room = target - value, size = Math.Abs(step);
        return Math.Abs(room) <= size ? target : value + Math.Sign(room) * size;
    }
}

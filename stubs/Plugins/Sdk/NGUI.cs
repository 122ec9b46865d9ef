// Stand-in for the NGUI widgets the scripts touch (UILabel, UISprite, NGUITools): components
// holding the state the code sets and reads; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    float fill = 1f;
    // Filled part of the sprite, kept within 0..1.
    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

// Stand-in for the 2D Toolkit (tk2d) sprites, camera and UI widgets: components holding the state
// the scripts set and read. There is no sprite collection and nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int spriteId { get; private set; }
    public string spriteName { get; private set; }

    // Selects a sprite of the collection by its index (the name is unknown without a collection).
    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
        spriteName = null;
    }

    // Selects a sprite of the collection by its name (the index is unknown without a collection).
    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
        spriteId = -1;
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    // The part of the sprite shown, in fractions of its size: (x, y, width, height).
    public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dCamera : MonoBehaviour { }

public class tk2dUIProgressBar : MonoBehaviour
{
    float value;
    // Fraction filled, kept within 0..1.
    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    // Scroll position as a fraction of the scrollable length, within 0..1.
    public float Value { get; private set; }

    public void SetScrollPercentWithoutEvent(float percent)
    {
        Value = Mathf.Clamp01(percent);
    }
}

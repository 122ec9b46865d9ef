/*
 * Starts an endless half-second ping-pong tween in Start, either scaling to ScaleFactor times one
 * or moving locally by TranslationVector; scaling wins when both flags are set.
 */
using UnityEngine;

public class Tank3DTutorialPointerAnimation : MonoBehaviour 
{
    public bool IsScaleAnimation;
    public bool IsTranslationAnimation;
    public Vector3 TranslationVector;
    public float ScaleFactor;

    private void Start()
    {
        if (IsScaleAnimation)
            LeanTween.scale(gameObject, Vector3.one * ScaleFactor, 0.5f).setLoopPingPong();
        else if (IsTranslationAnimation)
            LeanTween.moveLocal(gameObject, transform.localPosition + TranslationVector, 0.5f).setLoopPingPong();
    }

    private void Update()
    {
    }
}

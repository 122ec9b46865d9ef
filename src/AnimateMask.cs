/*
 * Loops a shine effect. Without ScalingObject, depthMask tweens to targetPosition over 3 or 4
 * seconds after a 4 to 7 second delay, either ping-ponging or restarting. With ScalingObject set,
 * only that object's x scale ping-pongs.
 */
using UnityEngine;
using System.Collections;

public class AnimateMask : MonoBehaviour
{
    public GameObject depthMask;
    public Vector3 targetPosition;
    public float shineAnimTime = 2.0f;
    public GameObject ScalingObject = null;
    public float scaleX = 9.0f;
    public float scaleTime = 3.0f;

    float delayTime = 0;
    public bool IsPingPong;
    void Start()
    {
        if (ScalingObject == null)
        {
            // Integer Range excludes its maximum, so (3, 5) yields 3 or 4.
            shineAnimTime = Random.Range(3, 5);
            delayTime = Random.Range(4, 8);
            if (IsPingPong)
                LeanTween.moveLocal(depthMask, targetPosition, shineAnimTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
            else
                LeanTween.moveLocal(depthMask, targetPosition, shineAnimTime).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
        }
        else
        {
            LeanTween.scaleX(ScalingObject, scaleX, scaleTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Starts another randomizeValues every frame; these only rewrite the fields, and the
        // tweens built in Start keep their timing.
        StartCoroutine(randomizeValues());
    }

    IEnumerator randomizeValues()
    {
        yield return new WaitForSeconds(3);
        shineAnimTime = Random.Range(3, 6);
        delayTime = Random.Range(4, 8);

    }
}

/*
 * Plays a scripted camera intro in which each AnimationSources entry tweens the camera's local
 * position and adds a rotation delta with LeanTween while its message is typed into a TextMesh one
 * character at a time. After the last entry the camera fades to black, hands over to SmoothFollow,
 * fades back in, shows the UI objects and resets the joystick. The back button stays disabled
 * through the Constants flag for the whole sequence.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One step of the intro: time is spent typing the message, and both tweens last time plus
/// delayForText.
/// </summary>
[System.Serializable]
public class AnimationSources
{
    public Vector3 localPosition;
    public Vector3 rotataionDelta;
    public float time = 1;
    public string message;
    public float delayForText;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public bool animatePosition = true;

    public bool animateRotation = true;
    public LeanTweenType tweenTypeRotation = LeanTweenType.linear; 
}

public class CameraIntroAnimationController : MonoBehaviour
{

    public Vector3 startingPosition;

    public Vector3 startingRotation;
    public AnimationSources[] animationData;

    public TextMesh textmesh;
    public GameObject[] UI;

    // Use this for initialization
    void Start()
    {
        foreach (var go in UI)
            go.SetActive(false);
        // SmoothFollow stays off until the sequence ends, which leaves the camera to the tweens.
        gameObject.GetComponent<SmoothFollow>().enabled = false;
        gameObject.transform.localPosition = startingPosition;
        gameObject.transform.localRotation = Quaternion.Euler(startingRotation);
        StartCoroutine(startAnimating());
    }

    IEnumerator startAnimating()
    {
        Constants.isBackButtonDisabled = true;
        for (int i = 0; i < animationData.Length; i++)
        {
            var isAnimatingPosition = false;
            if (animationData[i].animatePosition)
            {
                isAnimatingPosition = true;


                // The tween lasts time + delayForText so the motion ends with the typing and the
                // pause after it; for example, time 2 and delayForText 1 give a 3 s move.
                LeanTween.moveLocal(gameObject, animationData[i].localPosition, animationData[i].time + animationData[i].delayForText)
                    .setEase(animationData[i].tweenType)
                    .setOnComplete((object obj) =>
                    {
                        isAnimatingPosition = false;
                    });
            }

            var isAnimatingRotation = false;
            if (animationData[i].animateRotation)
            {
                isAnimatingRotation = true;
                // The target is the current rotation plus the delta, so the deltas add up across
                // steps.
                LeanTween.rotate(gameObject, gameObject.transform.localRotation.eulerAngles + animationData[i].rotataionDelta, animationData[i].time + animationData[i].delayForText)
                    .setEase(animationData[i].tweenTypeRotation)
                    .setOnComplete((object obj) =>
                    {
                        isAnimatingRotation = false;
                    });
            }

            if (animationData[i].message.Length > 0)
            {

                int count = 1;
                // Spreads the typing over time; for example, a 20-character message with time 2
                // shows one more character every 0.1 s.
                float deltaForText = animationData[i].time / animationData[i].message.Length;
                while (count <= animationData[i].message.Length)
                {
                    textmesh.text = animationData[i].message.Substring(0, count++);
                    yield return new WaitForSeconds(deltaForText);
                }

                yield return new WaitForSeconds(animationData[i].delayForText);
            }
            else
                textmesh.text = "";



            // Blocks until both tween callbacks have cleared their flags, because an empty message
            // skips all of this step's waiting.
            while (isAnimatingPosition || isAnimatingRotation)
                yield return null;

            textmesh.text = "";


        }

        // Fades to black over 1 s, switches on SmoothFollow while the screen is dark, then fades
        // back in over 2 s.
        gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 1), 1);

        yield return new WaitForSeconds(1.5f);

        gameObject.GetComponent<SmoothFollow>().enabled = true;

        yield return new WaitForSeconds(.75f);

        gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 0), 2);

        foreach (var go in UI)
            go.SetActive(true);
        FindObjectOfType<SingleJoyStickController>().ResetControls();

        Constants.isBackButtonDisabled = false;
    }
}

/*
 * Shows a congratulation message after the first level: 0.7 s after Start it activates
 * PlayEnforcer and types the message into its first empty TextMesh child. While the component is
 * enabled, the back button is disabled and the scroll collider becomes a trigger, and disabling
 * restores both.
 */
using System.Collections;
using UnityEngine;

public class Tank3DAfterFirstLevelPlayTutorial : MonoBehaviour
{
    public MainMenu menu;
    public Transform PlayEnforcer;
    public BoxCollider scroll;

    private void OnEnable()
    {
        Constants.isBackButtonDisabled = true;
        scroll.isTrigger = true;
    }

    private void OnDisable()
    {
        Constants.isBackButtonDisabled = false;
        scroll.isTrigger = false;
    }

    private IEnumerator Start()
    {
        Constants.isBackButtonDisabled = true;
        yield return new WaitForSeconds(.7f);
        ActivateObject(PlayEnforcer, "Well done Captain! You performed remarkebaly\nas expected!\nNow start the next mission, we expect nothing\nless from you.",200);
    }

    private void ActivateObject(Transform objectToActivate, string str, int width)
    {
        objectToActivate.gameObject.SetActive(true);
        var txts = objectToActivate.GetComponentsInChildren<TextMesh>();
        for (int i = 0; i < txts.Length; i++)
        {
            // Only the first child with empty text receives the message; if no child is empty,
            // nothing is typed.
            if (txts[i].text.Equals(string.Empty))
            {
                SetText(txts[i], str, width);
                break;
            }
        }
    }

    private void SetText(TextMesh text, string str, int width)
    {
        // The message is passed through Constants.ResolveTextSize with width before typing, at a
        // speed of 28.
        StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));
    }

    private IEnumerator AnimateText(TextMesh text, string str, int speed)
    {
        int count = 1;
        while (count <= str.Length)
        {
            text.text = str.Substring(0, count++);
            // At speed 28, one more character appears about every 36 ms.
            yield return new WaitForSeconds(1f / speed);
        }
    }
}

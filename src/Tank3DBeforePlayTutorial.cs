/*
 * Runs the welcome step before the first play. While enabled it listens to MainMenu's play and
 * level-1 events, sets the static GoToGameplay flag and makes the scroll collider a trigger, and
 * it undoes all three on disable. Start hides the options buttons and logs a welcome design event;
 * pressing play logs another event, and pressing level 1 hides PlayEnforcer.
 */
using UnityEngine;
using System.Collections;

public class Tank3DBeforePlayTutorial : MonoBehaviour 
{
    public static bool GoToGameplay = false;

    public Transform[] OptionsButtons;

    public Transform PlayEnforcer;

    public BoxCollider scroll;

    private void OnEnable()
    {
        // The handlers are removed again in OnDisable, so the static events stop calling into this
        // instance once it is disabled.
        MainMenu.OnPlayPressed += OnPlayPressed;
        MainMenu.OnLevel1Pressed += OnToGamePlayPressed;
        GoToGameplay = true;
        scroll.isTrigger = true;
    }

    private void OnDisable()
    {
        MainMenu.OnPlayPressed -= OnPlayPressed;
        MainMenu.OnLevel1Pressed -= OnToGamePlayPressed;
        GoToGameplay = false;
        scroll.isTrigger = false;
    }

    private void Start()
    {
        // Every options button is hidden for the whole tutorial, since nothing here shows them
        // again.
        foreach (var button in OptionsButtons)
        {
            button.gameObject.SetActive(false);
        }
        GAManager.Instance.LogDesignEvent("Welcome");
    }

    private void Update()
    {
    }

    void OnPlayPressed()
    {
        GAManager.Instance.LogDesignEvent("Welcome:Play");
    }

    /// <summary>
    /// Types str, after passing it through Constants.ResolveTextSize with width, into the first
    /// TextMesh under the object whose text is empty.
    /// </summary>
    private void ActivateObject(Transform objectToActivate, string str,int width)
    {
        objectToActivate.gameObject.SetActive(true);
        var txts = objectToActivate.GetComponentsInChildren<TextMesh>();
        for (int i = 0; i < txts.Length; i++)
        {
            if (txts[i].text.Equals(string.Empty))
            {
                SetText(txts[i], str, width);
                break;
            }
        }
    }

    private void SetText(TextMesh text, string str, int width)
    {
        StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));
    }

    private IEnumerator AnimateText(TextMesh text, string str, int speed)
    {
        int count = 1;
        while (count <= str.Length)
        {
            text.text = str.Substring(0, count++);
            // At speed 28, one more character appears about every 36 ms.
            yield return new WaitForSeconds(1f/speed);
        }
    }

    void OnToGamePlayPressed()
    {
        PlayEnforcer.gameObject.SetActive(false);
    }
}

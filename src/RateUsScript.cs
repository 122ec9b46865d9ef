/*
 * Handles the three rate-us buttons; each moves the panel with self.MoveToPostion(1, false, 0.0f)
 * and then activates the HUD's levelFailComplete object.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {
    public AnimateTweenUsingPositionArray self;

    /// <summary>
    /// Opens the rating URL and sets HasRatedUs; requires an active object tagged Hud that carries
    /// HudScript.
    /// </summary>
    public void OnYes () {
        GameObject hudRoot = GameObject.FindGameObjectWithTag("Hud");
        Application.OpenURL(Constants.APP_RATING_LINK_URL);
        PreferenceManager.HasRatedUs = true;
        self.MoveToPostion(1,false,0.0f);
        hudRoot.GetComponent<HudScript>().levelFailComplete.SetActive(true);
    }

    /// <summary>
    /// Leaves HasRatedUs unchanged, unlike the other two handlers.
    /// </summary>
    public void OnMayBe () {
        self.MoveToPostion(1, false, 0.0f);
        GameObject hudRoot = GameObject.FindGameObjectWithTag("Hud");
        hudRoot.GetComponent<HudScript>().levelFailComplete.SetActive(true);
    }

    /// <summary>
    /// Sets HasRatedUs like OnYes but opens no URL.
    /// </summary>
    public void OnDontShow () {
        PreferenceManager.HasRatedUs = true;
        self.MoveToPostion(1, false, 0.0f);
        GameObject hudRoot = GameObject.FindGameObjectWithTag("Hud");
        hudRoot.GetComponent<HudScript>().levelFailComplete.SetActive(true);
    }


}

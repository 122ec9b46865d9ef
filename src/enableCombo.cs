/*
 * Shows weapon buttons once the saved escape level reaches the configured thresholds, on any
 * selected level other than 1.
 */
using UnityEngine;

public class enableCombo : MonoBehaviour
{

    public GameObject ComboButton;
    public GameObject FireExtingusherButton;
    public GameObject HammerButton;
    public int comboLevel, FireExtingusherLevel, HammerLevel;

    public AttackAnimationEventReciever attack_event;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The hammer check runs second, so when both thresholds are met it switches the attack_event
    /// fire extinguisher object off again and shows the hammer, while the extinguisher button stays
    /// active.
    /// </summary>
    void EnableCombo()
    {
        if (PreferenceManager.getEscapeLevel() >= FireExtingusherLevel && Constants.Selected_Level!=1)
        {
            FireExtingusherButton.SetActive(true);
            attack_event.FireExtingusher.SetActive(true);
        }
        if (PreferenceManager.getEscapeLevel() >= HammerLevel && Constants.Selected_Level != 1)
        {
            HammerButton.SetActive(true);
            attack_event.FireExtingusher.SetActive(false);
            attack_event.Hammer.SetActive(true);
        }
    }
}

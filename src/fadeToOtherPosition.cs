/*
 * Moves the player-tagged object, and the family-tagged object if there is one, to other_point
 * behind a camera fade. Entering the trigger starts a two-second fade to opaque black, and one
 * second later start_fading clears the overlay and moves the objects, while the destination's
 * collider is switched off for ten seconds. CamerafadeScript is looked up in OnTriggerEnter and
 * read in start_fading, so start_fading depends on that call having run first.
 */
using UnityEngine;
using System.Collections;
public class fadeToOtherPosition : MonoBehaviour
{

    public GameObject other_point;
    private GameObject CameraPivot;
    private CameraFade CamerafadeScript;
    bool Onlyonce = true;
    // Use this for initialization
    void Start()
    {
        CameraPivot = GameObject.FindGameObjectWithTag("CameraPivot");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            Constants.is_in_collider = true;
            CamerafadeScript = Object.FindObjectOfType(typeof(CameraFade)) as CameraFade;
            CamerafadeScript.StartFade(new Color(0, 0, 0, 1), 2.0f);
            // The method is invoked by its name string, so renaming start_fading breaks this call
            // without a compile error; the one-second delay falls halfway through the two-second
            // fade.
            Invoke("start_fading", 1.0f);
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER) && Constants.is_in_collider == true)
        {
            Constants.is_in_collider = false;
        }
    }

    private void start_fading()
    {
        StartCoroutine(collider_disable());
        GameObject player_object = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
        CamerafadeScript.m_TargetScreenOverlayColor = new Color(0, 0, 0, 0);
        CamerafadeScript.SetScreenOverlayColor(new Color(0, 0, 0, 0));
        if (player_object)
        {
            player_object.SetActive(false);
            player_object.transform.position = other_point.transform.position;
            player_object.transform.rotation = other_point.transform.rotation;
            player_object.SetActive(true);
        }
        GameObject family_object = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_FAMILY);
        if (family_object)
        {
            family_object.SetActive(false);
            // The family object takes only the destination's position; its rotation is left
            // unchanged.
            family_object.transform.position = other_point.transform.position;
            family_object.SetActive(true);
        }
    }

    IEnumerator collider_disable()
    {
        // Disables the destination's collider for 10 s, so the arriving player does not hit it.
        other_point.collider.enabled = false;
        yield return new WaitForSeconds(10);
        other_point.collider.enabled = true;
    }
}

/*
 * Shows a message, a pulsing key icon and a hand animation when the player enters this trigger,
 * then hides them five seconds later.
 */
using UnityEngine;

public class keyPopup : MonoBehaviour
{
    public TextMesh keymsg;
    public GameObject keyicon;
    public bool Destroyable;
    public int msgLevel;
    public string msg;
    public GameObject HandAnim;
    bool firsttime = true;
    // Use this for initialization
    void Start()
    {
        keymsg.text = msg;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collision)
    {
        // The player must enter, the selected level must equal msgLevel, the message must be
        // hidden and Constants.firsttimedoorunlocked must be false, so entering again within the
        // five seconds does nothing.
        if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER) && Constants.Selected_Level == msgLevel && !keymsg.gameObject.activeSelf && !Constants.firsttimedoorunlocked)
        {
            iTween.ScaleTo(keyicon, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 0.6f), "time", 0.3f, "islocal", true, "isloop", true, "looptype", iTween.LoopType.pingPong));
            keymsg.gameObject.SetActive(true);
            HandAnim.SetActive(true);
            Invoke("HideKeyAndGernadeMsg", 5.0f);
        }
    }

    void HideKeyAndGernadeMsg()
    {
        iTween.Stop(keyicon);
        HandAnim.SetActive(false);
        keymsg.gameObject.SetActive(false);
    }
  
}

/*
 * Shows the saved level of either the escape or the riot mode as text and as a bar stretched along
 * x, set once at start; Tweena adds a looping pulse.
 */
using UnityEngine;

public class ModeIni : MonoBehaviour
{
    public GameObject locked;
    public GameObject Unlocked;
    public bool isEscapeLevel;


    public Transform Levelbar;
    public TextMesh Levelvalue;

    // Use this for initialization
    void Start()
    {
        ModeInitalizer();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ModeInitalizer()
    {
        

        if (isEscapeLevel) {
			// Dividing by 31.0f keeps the fraction from truncating, so level 15 scales the bar to
			// about 0.48.
			Levelbar.localScale = new Vector3(PreferenceManager.getEscapeLevel() / 31.0f, 1f, 1f);
			Levelvalue.text = PreferenceManager.getEscapeLevel().ToString();
		} else {
			Levelbar.localScale = new Vector3(PreferenceManager.getRiotLevel() / 31.0f, 1f, 1f);
			Levelvalue.text = PreferenceManager.getRiotLevel().ToString();
		}

    }
    public void Tweena() {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1.05f), "time", .5f, "looptype", iTween.LoopType.pingPong));
    }
}

/*
 * On each enable, sends three panels to position 0 with staggered third arguments of 0.5, 0 and
 * 0.25, then deactivates itself after two seconds so that the next enable replays this.
 */
using UnityEngine;

public class AnimateModesDialog : MonoBehaviour {

    public AnimateTweenUsingPositionArray Surv;
    public AnimateTweenUsingPositionArray Esc;
    public AnimateTweenUsingPositionArray Riot;

    void OnEnable() {

        Surv.MoveToPostion(0, false, 0.5f);
        Esc.MoveToPostion(0, false, 0);
        Riot.MoveToPostion(0, false, 0.25f);
        Invoke("DisableSelf", 2);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void DisableSelf()
    {
        gameObject.SetActive(false);
    }


}

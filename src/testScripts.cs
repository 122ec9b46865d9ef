/*
 * Bounces a tk2d radial progress bar between 0 and 1 by 0.01 each frame, so one sweep takes about
 * 100 frames. isRight starts false, so the bar first counts down.
 */
using UnityEngine;

public class testScripts: MonoBehaviour {

    public tk2dUIProgressBar pgb_Radial;

    private bool isRight;
	// Update is called once per frame
	void Update () {

        if (isRight)
        {
            pgb_Radial.Value += 0.01f;
            if (pgb_Radial.Value >= 1)
            {
                isRight = false;
            }
        }
        else
        {
            pgb_Radial.Value -= 0.01f;
            if (pgb_Radial.Value <= 0)
            {
                isRight = true;
            }
        }
	
	}
}

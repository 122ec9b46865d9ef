/*
 * Plays a timed cutscene and then loads the gameplay scene. CameraZoom tweens the field of view to
 * camFieldOfView[1] and then spins CamParent's yaw toward 560 degrees. It then has evil act with
 * fire, plays the princess death animation, turns evil to face this object, lowers the animated
 * model slightly and finally calls loadGamePlayScene.
 */
using UnityEngine;
using System.Collections;

public class PrincessCinematics :  MonoBehaviour {
    public Camera Cam;
    public GameObject CamParent;
    public float[] camFieldOfView = new float[] { 30.0f, 60.0f };
    public float time = 2.0f;
    public LeanTweenType ease = LeanTweenType.easeOutElastic;
    public EvilCinematicsActions evil;
    public Animator Anim;

    public CameraFade fadeoverlay;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(CameraZoom());
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (evil.IsSneakIdelState)
        {
            
        }
	}

    IEnumerator CameraZoom()
    {
        LeanTween.value(Cam.gameObject, (float val) => { Cam.fieldOfView = val; }, Cam.fieldOfView, camFieldOfView[1], time).setEase(ease);
        yield return new WaitForSeconds(time);
        LeanTween.value(CamParent, (float val) => { CamParent.transform.eulerAngles = new Vector3(CamParent.transform.eulerAngles.x, val, CamParent.transform.eulerAngles.z); }, CamParent.transform.eulerAngles.y, 560.0f, time * 2.0f).setEase(ease);
        yield return new WaitForSeconds(time/2.0f);

        yield return new WaitForSeconds(time+1);
        yield return new WaitForSeconds(3);
        // With time at 2, the waits put this action about 9 s after Start, the death at 14 s and
        // the scene load at 19 s.
        evil.PlayAnimation(EvilCinematicsActions.Animtypes.ACTION);
        evil.enableFireEffect(true);
        yield return new WaitForSeconds(5);
        PlayDeathAnimation();
        evil.PlayAnimation(EvilCinematicsActions.Animtypes.IDLE);
        evil.transform.LookAt(gameObject.transform);
        yield return new WaitForSeconds(1);
        Anim.gameObject.transform.position = new Vector3(Anim.gameObject.transform.position.x, Anim.gameObject.transform.position.y - 0.1f, Anim.gameObject.transform.position.z);
        yield return new WaitForSeconds(4);
        loadGamePlayScene();
    }

    public void PlayDeathAnimation()
    {
        Anim.SetInteger("state", 4);
    }


    public void loadGamePlayScene()
    {
        // The next level is read from the saved escape level before the scene loads. The cinematic
        // is then marked as played so it can be skipped later.
        Constants.Selected_Level = PreferenceManager.getEscapeLevel();
        fadeoverlay.StartFade(new Color(0.0f, 0.0f, 0.0f, 1), 5);
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        Application.LoadLevel("castle medieval env");
        PreferenceManager.SetCineMaticHasPlayed();
    }
}

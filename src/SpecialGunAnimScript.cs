/*
 * Plays one of three named clips on an Animation component, chosen by gun state, and starts in
 * Stop at Awake. When the stop clip name is the literal "None", Stop plays nothing and the current
 * clip keeps running.
 */
using UnityEngine;
public class SpecialGunAnimScript : MonoBehaviour {

    public enum GunState
    {
        Fire,
        Stop,
        Reload,
    }

    public Animation anim;
    public string fire_clip_name,stop_clip_name,reload_clip_name;
    private AnimationClip clip;

    // Use this for initialization
    void Awake () 
    {
        playAnim(GunState.Stop);
    }
    public void playAnim(GunState state)
    {
        switch(state)
        {
            case GunState.Fire:
                {
                    anim.Play(fire_clip_name);
                    break;
                }
            case GunState.Stop:
                {
                    if(!stop_clip_name.Equals("None"))
                        anim.Play(stop_clip_name);
                    break;
                }
            case GunState.Reload:
                {
                    anim.Play(reload_clip_name);
                    break;
                }
        }
    }
}

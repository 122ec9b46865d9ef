/*
 * Ping-pongs the object between P1 and P2 over time seconds with the chosen ease, writing local x
 * for Horizontal or world y for Vertical.
 */
using UnityEngine;

public class BGFlareAnimaton : MonoBehaviour {

 void Start () {

       LeanTween.value(gameObject, (float val) =>{
       // Read on each tween step, so changing selectedDir at runtime switches the axis.
       if (selectedDir == Direction.Horizontal)
       {
           gameObject.transform.localPosition = new Vector3(val, transform.localPosition.y, transform.localPosition.z);
       }
       else
       {
           gameObject.transform.position = new Vector3(transform.position.x, val, transform.position.z);
       }

            }, P1, P2, time).setLoopPingPong().setEase(ease);
   }

    public enum Direction
    {
        Horizontal = 0,
        Vertical = 1
    }

    public Direction selectedDir;

    public float P1;

    public float P2;

    public float time = 1;

    public LeanTweenType ease = LeanTweenType.easeInBack;

}

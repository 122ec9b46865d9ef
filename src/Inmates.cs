/*
 * Picks a random animation state for this character on Start, and can lock the assigned door by
 * freezing its Rigidbody when lockDoor is called.
 */
using UnityEngine;

public class Inmates : MonoBehaviour
{

    public GameObject door;
    public Animator anim;
    public int x;

    // Use this for initialization
    void Start()
    {

        setAnimation();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void lockDoor()
    {
        if (door != null)
        {
            door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    public void setAnimation()
    {

        // With int arguments Random.Range excludes the upper bound, so x is only ever 1 or 2.
        x = Random.Range(1, 3);
        anim.SetInteger("State", x);
    }
}

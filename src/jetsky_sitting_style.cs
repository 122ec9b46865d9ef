using UnityEngine;

public class jetsky_sitting_style : MonoBehaviour
{

    Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        // Sets the JetSky animator flag once at start.
        anim.SetBool("JetSky", true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

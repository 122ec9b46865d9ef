/*
 * Turns this object's renderer and collider on and off together on a cycle: shown and solid for
 * onTime seconds, then hidden and passable for offTime seconds, with the shared timer reset at
 * each switch.
 */
using UnityEngine;

public class DoneLaserBlinking : MonoBehaviour
{
    public float onTime;
    public float offTime;

    float timer = 0;


    void Update()
    {
        timer += Time.deltaTime;
        if (GetComponent<Renderer>().enabled && timer >= onTime)
        {
            SwitchBeam();
        }
        if (!GetComponent<Renderer>().enabled && timer >= offTime)
        {
            SwitchBeam();
        }
    }

    void SwitchBeam()
    {
        timer = 0;
        GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
        GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
    }
}

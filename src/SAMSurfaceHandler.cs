/*
 * Raises or lowers a NavMeshAgent's baseOffset by 0.01 per frame and then runs a callback.
 * bringToSurface climbs until the offset reaches 2. hideUnderWater first waits 25 s and then sinks
 * until the offset is at or below -2.5. The coroutines are started by name, so they can be halted
 * by name with StopCoroutine.
 */
using UnityEngine;
using System.Collections;

public class SAMSurfaceHandler : MonoBehaviour {
    public NavMeshAgent navMeshAgent;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void bringToSurface(System.Action Callback)
    {
        StartCoroutine("animateBringToSurface", Callback);
    }

    IEnumerator animateBringToSurface(System.Action Callback)
    {
        if (navMeshAgent != null)
        {
            // From an offset of 0 this takes about 200 frames. No callback runs if navMeshAgent is
            // null when the coroutine starts.
            while (navMeshAgent.baseOffset < 2)
            {
                if (navMeshAgent != null)
                {
                    yield return new WaitForEndOfFrame();
                    navMeshAgent.baseOffset = navMeshAgent.baseOffset + 0.01f;
                }
            }
            Callback();
        }
    }

    public void hideUnderWater(System.Action Callback)
    {
        StartCoroutine("animatehideUnderWater", Callback);
    }

    IEnumerator animatehideUnderWater(System.Action Callback)
    {
        yield return new WaitForSeconds(25f);
        
        if(navMeshAgent != null)
        {
            while (navMeshAgent.baseOffset > -2.5)
            {
                if (navMeshAgent != null)
                {
                    yield return new WaitForEndOfFrame();
                    navMeshAgent.baseOffset = navMeshAgent.baseOffset - 0.01f;
                }
            }
            Callback();
        }
        
    }
}

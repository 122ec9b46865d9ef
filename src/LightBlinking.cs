/*
 * Makes the attached Light pulse. Start waits a random whole 1 to 3 seconds, since the integer
 * Random.Range excludes 4. A self-restarting coroutine then changes the intensity by 0.4 every 0.1
 * s. It dims until the intensity reads exactly 0, brightens until it reaches 2, and holds there
 * for 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class LightBlinking : MonoBehaviour {
    Light light;
    bool isDimming = true;
	// Use this for initialization
	void Start () 
	{
        light = transform.GetComponent<Light>();
        float randomval = Random.Range (1, 4);
        Invoke("Delay" , randomval);

    }
	
	// Update is called once per frame
	void Update () {	
	}

    public void Delay()
    {
        StartCoroutine(StartLightBlinking());
    }

    public IEnumerator StartLightBlinking()
    {
        
        yield return new WaitForSeconds(0.1f);
        if(isDimming)
        {
            light.intensity -= 0.4f;
		}
		else
		{
			light.intensity += 0.4f;
		}
		
		
		if(light.intensity == 0)
		{
            isDimming = false;
		}
		if(light.intensity >= 2)
		{
            isDimming = true;
            yield return new WaitForSeconds(0.3f);
        }
        
        StartCoroutine(StartLightBlinking());
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Every five seconds, picks a new emission rate and a new particle size for the snow system.
/// </summary>
public class SnowFallRandomize : MonoBehaviour {

	public ParticleSystem snow;
	public ParticleSystem fog;       
	float snowDelay;       
	float fogDelay;
	// Use this for initialization
	void Start () {
		StartCoroutine(RandomizeSnow());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator RandomizeSnow()
	{
		yield return new WaitForSeconds(5);
		// The integer Range excludes its maximum, so the rate is 50 to 70. The value is then
		// stored as a float.
		float rand = Random.Range(50, 71);
		float snowSize=Random.Range(0.05f,0.2f);
		snow.startSize=snowSize;
		snow.emissionRate = rand;
		StartCoroutine(RandomizeSnow());
	}
	
	IEnumerator RandomizeFog()
	{
		yield return new WaitForSeconds(5);
		// The integer Range gives a fog rate from 1 to 7.
		float rand = Random.Range(1, 8);
		fog.emissionRate = rand;
		StartCoroutine(RandomizeFog());
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks a set of light objects every WaitValue seconds, one after another or by chance. random
/// chooses the mode at Start. Sequential mode turns on light i and turns off the light before it,
/// wrapping round the array.
/// </summary>
public class XmasLightBlinking : MonoBehaviour {
	
	public GameObject[] Lights;
	public float WaitValue;
	public bool random;
	int roll;
	bool Switch=true;
	int i = 0;
	bool[] LightActive = new bool[11];
	
	// Use this for initialization
	void Start () {
		// Replaces the default array with one flag per light, all false.
		LightActive = new bool[Lights.Length];
		for (int a = 0; a < Lights.Length; a++) {
			LightActive[a] = false;
		}
		
		if (random) {
			StartCoroutine(RandomLight());	
		} else {
			StartCoroutine(SequentialLight());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public IEnumerator SequentialLight()
	{
		while (true) {
			Lights[i % Lights.Length].SetActive (true);
			// The index is the previous light, wrapping round. For example, with 5 lights and i at
			// 0, light 4 is turned off.
			Lights[(i + (Lights.Length-1)) % Lights.Length].SetActive(false);
			i++;
			yield return new WaitForSeconds(WaitValue);
		}
	}
	
	public IEnumerator RandomLight()
	{
		while (true) {
			roll = Random.Range(0,100);
			// A roll of 31 to 99 passes, 69 times in 100. All flags flip after every step, so on
			// even steps they are false and the current light may turn on, while on odd steps they
			// are true and the current light turns off.
			if (roll>30 && !LightActive[i % Lights.Length]) {
				Lights[i % Lights.Length].SetActive (true);
			}else{
				Lights[i % Lights.Length].SetActive (false);
			}
			for (int j = 0; j < LightActive.Length; j++) {
				LightActive[j] = !LightActive[j];
			}
			
			i++;
			yield return new WaitForSeconds(WaitValue);
		}
	}
	
	public IEnumerator SwitchLights()
	{
		while (true) {
			Switch = !Switch;
			for (int i = 0; i < Lights.Length; i++) {
				Lights[i].SetActive(Switch);
			}
			yield return new WaitForSeconds(WaitValue);
		}
	}
}

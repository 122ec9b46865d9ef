using UnityEngine;

/// <summary>
/// Sets every object in allInteriors inactive or active. A null entry throws.
/// </summary>
public class InteriorOnOff : MonoBehaviour {

    public GameObject[] allInteriors;
	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {	
	}
    public void InteriorOff()
    {
        for (int i = 0; i < allInteriors.Length; i++)
        {
            allInteriors[i].SetActive(false);
        }
    }
    public void InteriorOn()
    {
        for (int i = 0; i < allInteriors.Length; i++)
        {
            allInteriors[i].SetActive(true);
        }
    }
}

using UnityEngine;

public class FloorOnOff : MonoBehaviour {
	// Use this for initialization
	public bool turnOn;
	public GameObject[] objects_turnOnOff;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// The player entering sets every listed object to turnOn. Leaving does nothing.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			for(int i = 0 ; i < objects_turnOnOff.Length ; i ++)
			{
				objects_turnOnOff[i].SetActive(turnOn);
			}
		}
	}
}

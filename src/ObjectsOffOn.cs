/*
 * When the player enters the trigger, sets each listed object active or inactive as turnOn says,
 * snowFall too when is_exterior_onOff is set, and stores snowWalk in Constants.is_in_snow.
 */
using UnityEngine;

public class ObjectsOffOn : MonoBehaviour 
{
    public GameObject[] objects_turnOnOff;
    public bool turnOn;
    public GameObject snowFall;
    public GameObject fireSound;
    public bool is_exterior_onOff;
    public bool snowWalk;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            // snowFall and the snow flag change inside the loop, so an empty array leaves both
            // untouched.
            for (int i = 0; i < objects_turnOnOff.Length; i++)
            {
                objects_turnOnOff[i].SetActive(turnOn);
                if (is_exterior_onOff)
                    snowFall.SetActive(turnOn);


                Constants.is_in_snow = snowWalk;
            }
        }
         
    }


    
}

/*
 * Shows only the equipped weapon on wake; refreshWeapon can be called again later.
 */
using UnityEngine;

public class Controller3DExample1 : MonoBehaviour 
{
    public GameObject[] weapons; 
	public Transform Target;
	public NavMeshAgent Agent;

	void Awake () 
	{
	    refreshWeapon();    
	}
    public void refreshWeapon()
    {
        // The stored item is 1-based, so 0 leaves every weapon unchanged, while 2 activates
        // weapons[1] and hides the rest.
        int itemEquipped = PreferenceManager.getItemEquipped()-1;
        if (itemEquipped >-1)
        {
            weapons[itemEquipped].SetActive(true);
            for (int i = 0; i < weapons.Length; i++)
            {
                if (i != itemEquipped)
                {
                    weapons[i].SetActive(false);
                }
            }
        }

        
    }
	public void togglePosition()
	{

	}

	void Start()
	{
        
	}
    void Update () 
	{
       
	}
}

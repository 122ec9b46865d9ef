/*
 * Trigger-driven door that slides one unit toward negative local Z with LeanTween while a player
 * or enemy tank stays inside. It slides back when the player leaves. Two flags sequence the
 * tweens: canopen blocks a new opening until the close finishes, and isAlreadyEntered, set only
 * when the open tween completes, gates closing. On level 6 the door opens only when
 * Constants.CardEquiped is set.
 */
using UnityEngine;


public class SlidingDoor : MonoBehaviour {

	// Use this for initialization
	
	
	private float endZ;
	public float time = 1;
	private float ActualZ;
	bool isAlreadyEntered=false;
	bool canopen = true;
	void Start () {

		ActualZ = this.transform.localPosition.z;
		// The closed position is read once at start, so the open target is fixed; for example, a
		// local Z of 3 opens to 2.
		endZ = ActualZ - 1f;
	}
	
	// Update is called once per frame
	void Update () {


		 		
	}

	
	
	  void OnTriggerStay(Collider other)
	                      {
	if(Constants.CardEquiped || Constants.Selected_Level != 6)
	{
	              if(!isAlreadyEntered && canopen==true)
	                           {
	                 if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER || other.gameObject.tag == Constants.TANK3D_TAG_ENEMY)
						{
							// Cleared before tweening, so repeated OnTriggerStay calls during the
							// motion start no further tweens.
							canopen = false;
                 			LeanTween.moveLocalZ(gameObject, endZ, time).setOnComplete(dooropened);
                 			}
              		}
		}
		
              }
 
        
  void OnTriggerExit(Collider other) 
{
            	// Closing waits until the open tween has finished; a player exit before that does
            	// nothing.
            	if ((isAlreadyEntered == true) && (canopen == false))
	{
                if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER)
                    {
						isAlreadyEntered = false;
						// isAlreadyEntered is cleared at once, and canopen stays false until
						// doorclosed runs, so the door cannot reopen mid-close.
						LeanTween.moveLocalZ(gameObject, ActualZ, time).setOnComplete(doorclosed);
                    }
			}
       }
       

       void dooropened()
{
    isAlreadyEntered=true;
    
}


void doorclosed()
{
canopen=true;

}
        
	      


}

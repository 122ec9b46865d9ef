/*
 * Runs a pulsing key prompt. When OpenTheDoor is called while Constants.InDoorCollider is set, it
 * spends one key from the shared Constants counters, shows a timed unlocked message and plays a
 * sound. It also hides each locked door marked Destroyable and lets the partner civilian move
 * again. Update copies the shared key count into a text label every frame.
 */
using UnityEngine;

public class DoorUnlocking : MonoBehaviour {
	private float distance;
	public GameObject player;
	public GameObject PlayerPartner;
	public AudioSource DoorOpened;
	public TextMesh DoorUnlockedText;
	public TextMesh No_of_key;
	// Use this for initialization
	void Start () {

		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.1f,1.1f,1.1f),"time",0.5f,"islocal",true,"isloop",true,"looptype",iTween.LoopType.pingPong));

	}
	
	void playSound(AudioClip sound){
		gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
	}
	
	// Update is called once per frame
	void Update () {
		if(No_of_key!=null){
			No_of_key.text=Constants.NoOfKeys.ToString();
		}
	}
	
	public void OpenTheDoor(){
		
		if(Constants.InDoorCollider){
			distance=Vector3.Distance(GameObject.FindGameObjectWithTag("LockedDoor").GetComponent<Transform>().position,player.transform.position);
			// Clearing the flag makes later calls do nothing until it is set again, so only one
			// key is spent per entry.
			Constants.InDoorCollider=false;
			Constants.NoOfKeys--;
			// Using the key is the last step of level 4's tutorial.
			if(Constants.Selected_Level==4 && Constants.tutorialIncremental==3){
				Constants.tutorialIncremental=4;
			}
			if(!DoorUnlockedText.gameObject.activeSelf){
				DoorUnlockedText.gameObject.SetActive(true);
				// The active check stops a second call from queuing another hide.
				Invoke("HideDoorUnlocked",2f);
			}
			DoorOpened.Play();
			GameObject[] LockedDoors=GameObject.FindGameObjectsWithTag("LockedDoor");
			foreach(GameObject door in LockedDoors){
				if(door.GetComponent<keyPopup>().Destroyable){
					door.SetActive(false);
				}
			}
			// At zero or fewer keys, the prompt hides itself, which also stops its Update.
			if(Constants.NoOfKeys<=0){
				gameObject.SetActive(false);
			}
			Constants.DoorOpened=true;
			PlayerPartner.GetComponent<NavMeshAgent>().enabled=true;
			PlayerPartner.GetComponent<Civilian>().ismovingPartnerLevel=true;
			if(Constants.SelectedGameMode==Constants.GAME_MODE.RIOT && Constants.Selected_Level==7){
				GameObject.FindGameObjectWithTag("Level7").GetComponent<level7EscapePoint>().EnableEscapePoint();
				
			}
		
		}
	}
	
	void HideDoorUnlocked(){
		DoorUnlockedText.gameObject.SetActive(false);
	}
}

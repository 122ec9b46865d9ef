/*
 * Shows a typed-out message while locking the joystick, then later releases the scene by unlocking
 * a door, walking the player to local x 140 and restoring control. StartConversation waits a
 * second, moves this object to position 0 and starts the typing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class conversationscript : MonoBehaviour 
{
	public TextMesh textmesh;
	public shoutScript obj;
	public string Message;
	public GameObject Joystick;
	private GameObject player;
	// Use this for initialization
	void Start ()
	{
		player=GameObject.FindGameObjectWithTag(Constants.TAG_PLAYER_POSITION);
	}
		
	public IEnumerator AnimateConversation()
	{
		Joystick.GetComponent<CNJoystick>().enabled=false;
		Joystick.GetComponent<CNJoystick>().Disable();
		if(Message.Length>0)
		{
			int length=1;
			// Spreads typing over about five seconds, e.g. a 10-character message shows one more
			// character every 0.5 s.
			float deltaForText=5f/Message.Length;
			while(length<=Message.Length)
			{
	       		textmesh.text=Message.Substring(0,length++);
	            yield return new WaitForSeconds(deltaForText); 
	        }
			yield return new WaitForSeconds(deltaForText); 
		}
		else
			textmesh.text=string.Empty;
	}
	
	public IEnumerator StartConversation()
	{
		yield return new WaitForSeconds(1f); 
		gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0);
		StartCoroutine(AnimateConversation());
	}
	void ResumeGame()
	{
		GameObject door=GameObject.FindGameObjectWithTag("LockedDoor");
		door.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
		gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1,false,0);
		LeanTween.moveLocalX(player, 140, 2f).setOnComplete(enablePlayerMovement);
		// Player input stays off during the tween; enablePlayerMovement, run on completion, turns
		// it and the joystick back on.
		player.GetComponentInChildren<Controller3DExample>().enabled=false;
		player.GetComponentInChildren<Animator>().SetFloat("Translate",3f);
	}

	public void enablePlayerMovement()
	{
		player.GetComponentInChildren<Controller3DExample>().enabled=true;
		Joystick.GetComponent<CNJoystick>().enabled=true;
		Joystick.GetComponent<CNJoystick>().Enable();
	}
	void Update () 
	{
		
	}
}

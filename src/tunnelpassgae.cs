/*
 * Moves the player through a tunnel on trigger entry. It shows a fade overlay, plays the tagged
 * fade sound and shifts the player's parent by end_position_offset. After 0.3 s it restores the
 * player's saved local position and re-enables its nav agent.
 */
using UnityEngine;
using System.Collections;

public class tunnelpassgae : MonoBehaviour
{
	public Vector3 end_position_offset;
	public GameObject fadeIn;
	AudioSource fadeInSound;
	private Vector3 playerLocalPosition;
	void Start()
	{
		fadeInSound = GameObject.FindGameObjectWithTag("FadeSound").GetComponent<AudioSource>();
	}
	
	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{   
		if(other.gameObject.tag == Constants.TANK3D_TAG_PLAYER)
		{
			playerLocalPosition=other.gameObject.transform.localPosition;
			fadeIn.SetActive(true);	
			// The agent stays disabled across the parent move until EnableNavMesh turns it back
			// on.
			other.gameObject.GetComponent<NavMeshAgent>().enabled=false;
			fadeInSound.Play();
			Invoke("tempfunction",1.0f);
			other.gameObject.transform.parent.transform.position+=end_position_offset;

			StartCoroutine(EnableNavMesh(other) );
		}
	}
	IEnumerator EnableNavMesh(Collider player){

		yield return new WaitForSeconds(0.3f);	

		player.gameObject.transform.localPosition = playerLocalPosition;
		player.gameObject.GetComponent<NavMeshAgent>().enabled=true;
	}
	void tempfunction()
	{
		// Chained with the one-second Invoke in OnTriggerEnter, the overlay is reset 11 seconds
		// after entry.
		Invoke("ResetFade",10f);
	}
	void ResetFade()
	{
		fadeIn.SetActive(false);
		Color fadeColor=Color.black;
		fadeColor.a = 255.0f;
		fadeIn.GetComponent<tk2dSprite>().color = fadeColor;
	}
}

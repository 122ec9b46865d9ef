using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LadderUpDown : MonoBehaviour {

	private GameObject Character;
	public GameObject HudItems;
	public GameObject LadderCube;
	public GameObject DummyPlayer;

	private CameraFade CamerafadeScript;
	public GameObject Player;
	public float DistanceToCover = 0.14f;
	public float speed = 1f;
	public bool Down;
	public bool Up;
	public Vector3 UpPos;
	public Vector3 DownPos;
	Animator playerAnim;
	private bool trueforDown;
	private bool trueforUp;
	public  bool isReachedToDestination;
	private Vector3 prePos;
	private Transform playerPre;

	void Start()
	{
		LadderCube.GetComponent<BoxCollider>().enabled = false;
	}

	void Update()
	{
		if (trueforDown == true)
		{
			// Each frame closes the fraction deltaTime*speed of the remaining gap; at 60 fps and
			// speed 1 that is about 1.7 percent. If the product reaches 1, Lerp clamps and snaps
			// straight to the target.
			Character.transform.position = new Vector3(Character.transform.position.x,Mathf.Lerp(Character.transform.position.y,DistanceToCover,Time.deltaTime * speed),Character.transform.position.z);
			// The ease only nears DistanceToCover: within a centimetre counts as there.
			if (Mathf.Abs(Character.transform.position.y - DistanceToCover) < 0.01f)
				isReachedToDestination = true;
			if (isReachedToDestination)
			{

				trueforDown = false;
				LadderCube.SetActive(true);
				Player.SetActive(true);
				FindObjectOfType<Follow>().EnableCambyType(1);
				DummyPlayer.SetActive(false);
				HudItems.SetActive(true);
			}

		}

		if (trueforUp == true)
		{
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == Constants.TANK3D_TAG_PLAYER && Down == true)
		{
			// Clearing Down first makes the descent one-shot, so re-entering cannot start a second
			// coroutine.
			Down = false;
			StartCoroutine(DownwardPlayerMovement());
		}
	}

	IEnumerator DownwardPlayerMovement()
	{
		yield return new WaitForSeconds(1.8f);
		Player.SetActive(false);
		DummyPlayer.SetActive(true);
		Animator anim = DummyPlayer.GetComponentInChildren<Animator>();
		Character = anim.gameObject;
		HudItems.SetActive(false);
		Character.transform.position = DownPos;
		anim.enabled = true;


		// Set last, so Update never reads Character before the coroutine has assigned it.
		trueforDown = true;

		yield return null;
	}

}

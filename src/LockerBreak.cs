using UnityEngine;

public class LockerBreak : MonoBehaviour
{
	private GameObject Effect;

	private AudioSource lock_break_sound;

	private AudioSource lock_break_sound2;

	public GameObject gems;

	private float Locker_Strenght = 5f;

	public bool firsttime;

	public HintsSerialActivation hint_activation;

	private void Start()
	{
		lock_break_sound = GameObject.FindGameObjectWithTag("LockBreakSound").GetComponents<AudioSource>()[0];
		// Both sounds come from one tagged object, which needs at least two AudioSources.
		lock_break_sound2 = GameObject.FindGameObjectWithTag("LockBreakSound").GetComponents<AudioSource>()[1];
		gameObject.GetComponent<Rigidbody>().inertiaTensor = new Vector3(1f, 1f, 1f);
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
	}

	private void OnCollisionEnter(Collision col)
	{
		// Strength is checked before the decrement, so the lock breaks only on the collision after
		// five hammer or rod hits, and that collision may be from anything. Disabling the script does
		// not stop collision messages, so a disabled lock does not break again.
		if (Locker_Strenght == 0f && enabled)
		{
			lock_break_sound2.Play();
			GameObject droppedGems = Instantiate(gems);
			// Gems appear 0.3 units to the left of the lock.
			droppedGems.transform.position = transform.position + new Vector3(-0.3f, 0f, 0f);
			droppedGems.SetActive(true);
			gameObject.GetComponent<LockerBreak>().enabled = false;
		}
		if (col.collider.gameObject.tag == Constants.TANK3D_TAG_HAMMER || col.collider.gameObject.tag == Constants.TANK3D_TAG_ROD)
		{
			if (lock_break_sound != null)
			{
				lock_break_sound.Play();
			}
			Locker_Strenght -= 1f;
		}
	}
}

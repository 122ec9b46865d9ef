using UnityEngine;

/// <summary>
/// Buttons, Weapons and Weaponicons are used by fixed index, so their inspector order must match:
/// Buttons needs at least 7 entries, Weapons 4, Weaponicons 3.
/// </summary>
public class TrySelection : MonoBehaviour {

	public GameObject[] Buttons;
	public GameObject[] Weapons;
	public GameObject[] Weaponicons;
	public StickManEscape player;
	bool hasRod;
	public GameObject Pointer;
	// Use this for initialization
	void Start () {
		// The attack tab is selected at start.
		OnAttackSelection ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void DisableAllButtons () {
		for (int i=0; i<Buttons.Length; i++) {
			Buttons[i].SetActive(false);	
		}
		// PushObjects reads which of push and pull is held, KeyAndLockPick whether the key is;
		// another tab holds none of them.
		Constants.PushButtonPressed = Constants.PullButtonPressed = Constants.KeyEquipped = false;
	}
	
	void DisableAllWeapons () {
		
		for (int i=0; i<Weapons.Length; i++) {
			Weapons[i].SetActive(false);	
		}
	}
	
	public void OnAttackSelection()
	{
		DisableAllButtons ();
		Buttons [0].SetActive (true);
		DisableAllWeapons ();
		// Once the rod has been picked, the attack tab shows it again.
		if (hasRod) {
			Weapons[2].SetActive (true);
		}
		// Pointer x positions must match the tab layout; each slide takes one second.
		LeanTween.moveLocalX(Pointer, 168.0f, 1.0f);
	}

	public void OnKeySelection()
	{
		// Key, hammer, file and wrench do not clear other buttons, so earlier highlights stay on.
		Buttons [0].SetActive (true);
		DisableAllWeapons ();
		// The key in hand lets a locked door take it (KeyAndLockPick, DoorUnlocking).
		Constants.KeyEquipped = true;
	}

	void OnPushSelection()
	{
		DisableAllButtons ();
		Buttons [2].SetActive (true);
		DisableAllWeapons ();
		Constants.PushButtonPressed = true;
		LeanTween.moveLocalX(Pointer, 38.4f, 1.0f);
	}
	
	void OnPullSelection()
	{
		DisableAllButtons ();
		Buttons [1].SetActive (true);
		DisableAllWeapons ();
		Constants.PullButtonPressed = true;
		LeanTween.moveLocalX(Pointer, 106.0f, 1.0f);
	}

	public void OnHammerSelection()
	{
		Buttons [1].SetActive (true);
		// Hammer adds its model without hiding the other weapons.
		Weapons[0].SetActive(true);
	}

	public void OnFileSelection()
	{
		Buttons [5].SetActive (true);
		DisableAllWeapons ();
		Weapons [1].SetActive (true);
		player.EquipedText.text = "You can cut the fence \n with the cutter";
	}

	public void OnRodSelection()
	{
		hasRod = true;
		DisableAllButtons ();
		Buttons [4].SetActive (true);
		DisableAllWeapons ();
		Weapons [2].SetActive (true);
		Weaponicons [2].SetActive (true);
		LeanTween.moveLocalX(Pointer, 172.34f, 1.0f);
	}
	
	public void OnWrenchSelection()
	{
		Buttons [6].SetActive (true);
		DisableAllWeapons ();
		Weapons[3].SetActive(true);
	}

}

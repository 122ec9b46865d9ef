using UnityEngine;

/// <summary>
/// On a fighter, player or enemy: its weapon, the tools the player can hold, and the Animator calls
/// for the lever pull and for picking up the girl.
/// </summary>
public class AttackAnimationEventReciever : MonoBehaviour
{
	public Weapon weapon;
	public GameObject FireExtingusher;
	public GameObject Hammer;

	/// <summary>
	/// A dead fighter's weapon is put away so it deals no more hits.
	/// </summary>
	public void disableWeaponObject()
	{
		weapon.gameObject.SetActive(false);
	}

	public void TimeToPickGirl()
	{
		GetComponent<Animator>().SetTrigger("PickGirl");
	}

	public void PlayerLeverPullAnim()
	{
		GetComponent<Animator>().SetBool("LeverPull", true);
	}

	public void DisableLeverAnim()
	{
		GetComponent<Animator>().SetBool("LeverPull", false);
	}
}

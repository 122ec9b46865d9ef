/*
 * A trigger pickup: when a player-tagged collider enters, it sets the shared gotGift flag, passes
 * value to the matching HUD handler once and destroys itself.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
	public enum BonusType
	{
		TIME,HEALTH,CASH,NONE
	}

	public BonusType bonusType = BonusType.NONE;

	public int value = 10;

	HudScript hud = null;
	bool isBonusAwarded = false;

	// Use this for initialization
	void Start ()
	{
		hud = FindObjectOfType<HudScript>();
	}

	void Update () {

	}

	// The player picks the bonus up by walking into it.
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
			giveBonus();
	}

	void giveBonus()
	{

		Constants.gotGift = true;

		// The flag stops a second award if another trigger fires before Destroy takes effect at
		// frame end; NONE awards nothing.
		if (!isBonusAwarded)
		{
			switch (bonusType)
			{
				case BonusType.CASH:
					hud.onCashPicked(value);
					break;

				case BonusType.HEALTH:
					hud.onHealthPicked(value);
					break;

				case BonusType.TIME:
					hud.onTimePicked(value);
					break;

				default:
					break;
			}
		}

		isBonusAwarded = true;
		Destroy(this.gameObject);
	}
}

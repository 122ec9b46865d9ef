/*
 * Shows one tank attribute as a filler bar whose min and max come from per-tank tables in
 * STATCONSTANTS, chosen by attribute. loadValues fills in the range, and updateBar then hands off
 * to FillerBar, which scales the bar from the number in valueText. The tank-index overload also
 * sizes UpgradeNextValueBar to preview the value one upgrade step ahead. BARREL is drawn inverted,
 * so its preview subtracts a step instead of adding one.
 */
using UnityEngine;

public class TankUpgradesFillerBar : FillerBar
{

	public STATCONSTANTS.TANK_UPGRADES attribute;
	private int selectedGun;
	public GameObject UpgradeNextValueBar;
	/// <summary>
	/// One upgrade step, a ninth of the attribute's max minus min; only loadValues(int) sets it.
	/// </summary>
	private float stepCount;
	// Use this for initialization
	void Awake ()
	{
		loadValues ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void updateBar ()
	{
		loadValues ();
		if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL) {
			// BARREL uses FillerBar's inverse overload, which sets the x scale to 1 minus the
			// fraction plus defaultScale.
			base.updateBar (true);
		} else {
			base.updateBar ();	
		}
	}

	public void updateBar (int selectedTank)
	{	
		loadValues (selectedTank);
		if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL) {
			base.updateBar (true);
			if (UpgradeNextValueBar != null) {
				// Preview one step back, because BARREL is inverted: with min 0, max 90, step 10
				// and value 50 this gives (50-10)/90 ≈ 0.44, drawn as an x scale of about 0.56.
				float val = ((value - stepCount) - min) / (max - min);
				if (val > 1)
					val = 1;
				if (val < 0) {
					val = 0;
				}
				UpgradeNextValueBar.transform.localScale =
					new Vector3 (1 - val, transform.localScale.y, transform.localScale.z);
			}
		} else {
			base.updateBar ();
			if (UpgradeNextValueBar != null) {
				// Preview one step up, clamped to 0..1; e.g. with min 0, max 90 (step 10) and
				// value 80 it gives (80+10)/90 = 1, a full bar.
				float val = ((value + stepCount) - min) / (max - min);
				if (val > 1)
					val = 1;
				if (val < 0) {
					val = 0;
				}
				UpgradeNextValueBar.transform.localScale =
					new Vector3 (val, transform.localScale.y, transform.localScale.z);
			}
		}
	}

	/// <summary>
	/// Uses the given tank index for both the range and the step; an index outside a table's bounds
	/// throws.
	/// </summary>
	public void loadValues (int selectedTank)
	{
		switch (attribute) {
		case STATCONSTANTS.TANK_UPGRADES.TURRET:
			min = STATCONSTANTS.GunMinDamage [selectedTank];
			max = STATCONSTANTS.GunMaxDamage [selectedTank]; 
			stepCount = StepCountDamage (selectedTank);
			break;	
		case STATCONSTANTS.TANK_UPGRADES.BARREL:
			min = STATCONSTANTS.GunMinBarrel [selectedTank];
			max = STATCONSTANTS.GunMaxBarrel [selectedTank]; 
			stepCount = StepCountZoom (selectedTank);
			break;
		case STATCONSTANTS.TANK_UPGRADES.ARMOR:
			min = STATCONSTANTS.GunMinArmor [selectedTank];
			max = STATCONSTANTS.GunMaxArmor [selectedTank];
			stepCount = StepCountStability (selectedTank);
			break;
		case STATCONSTANTS.TANK_UPGRADES.ENGINE:
			min = STATCONSTANTS.GunMinEngine [selectedTank];
			max = STATCONSTANTS.GunMaxEngine [selectedTank];
			stepCount = StepCountClipSize (selectedTank);
			break;
		}
	}

	/// <summary>
	/// Same range lookup, keyed by PreferenceManager's selected gun, but it leaves stepCount as it
	/// was.
	/// </summary>
	public void loadValues ()
	{
		int selectedGun = PreferenceManager.getSelectedGun ();
		switch (attribute) {
		case STATCONSTANTS.TANK_UPGRADES.TURRET:
			min = STATCONSTANTS.GunMinDamage [selectedGun];
			max = STATCONSTANTS.GunMaxDamage [selectedGun];
			break;	
		case STATCONSTANTS.TANK_UPGRADES.BARREL:
			min = STATCONSTANTS.GunMinBarrel [selectedGun];
			max = STATCONSTANTS.GunMaxBarrel [selectedGun];
			break;
		case STATCONSTANTS.TANK_UPGRADES.ARMOR:
			min = STATCONSTANTS.GunMinArmor [selectedGun];
			max = STATCONSTANTS.GunMaxArmor [selectedGun];
			break;
		case STATCONSTANTS.TANK_UPGRADES.ENGINE:
			min = STATCONSTANTS.GunMinEngine [selectedGun];
			max = STATCONSTANTS.GunMaxEngine [selectedGun];
			break;
		}
	}

	private float StepCountDamage (int index)
	{
		return (STATCONSTANTS.GunMaxDamage [index] - STATCONSTANTS.GunMinDamage [index]) / 9;

	}

	private float StepCountStability (int index)
	{
		return (STATCONSTANTS.GunMaxArmor [index] - STATCONSTANTS.GunMinArmor [index]) / 9f;

	}

	private float StepCountZoom (int index)
	{
		return (STATCONSTANTS.GunMaxBarrel [index] - STATCONSTANTS.GunMinBarrel [index]) / 9f;

	}

	private float StepCountClipSize (int index)
	{
		return (STATCONSTANTS.GunMaxEngine [index] - STATCONSTANTS.GunMinEngine [index]) / 9f;
	}

}

/*
 * Drives a set of TankUpgradesFillerBar stat bars, loading their ranges on Start and rescaling
 * them either for the preference-selected gun or for an explicitly given tank index.
 */
using UnityEngine;

public class StatsPanel : MonoBehaviour
{
	public TankUpgradesFillerBar[] attributeStatsFiller;

	// Use this for initialization
	void Start ()
	{ 
		foreach (TankUpgradesFillerBar fillerBar in attributeStatsFiller) {
			fillerBar.loadValues ();
		}
	}

	public void updateFillerScales ()
	{
		foreach (TankUpgradesFillerBar fillerBar in attributeStatsFiller) {
			fillerBar.updateBar ();
		}	
	}

	public void updateFillerScales (int selectedTank)
	{
		foreach (TankUpgradesFillerBar fillerBar in attributeStatsFiller) {
			fillerBar.updateBar (selectedTank);
		}	
	}

	public void upgradeAttributeSelectionChanged (STATCONSTANTS.TANK_UPGRADES selectedAttribute)
	{
	}

}

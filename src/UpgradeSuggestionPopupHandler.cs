/*
 * Shows a sliding suggestion popup with advice picked by upgrade ID and cash status, and reports
 * the player's yes or no through the callback given to Show. The popup moves to position 0 of its
 * AnimateTweenUsingPositionArray to appear and to position 1 to hide.
 */
using UnityEngine;
using System;

public class UpgradeSuggestionPopupHandler : MonoBehaviour {

	private const string ARMOR_UPGRADE_MSG_CASH_NOT_AVAILABLE =
	        "You seem to be taking a lot of damage, a cheap\n" +
            "upgrade to armor will make your ship more\n" +
            "survivable.";
	
	private const string ARMOR_UPGRADE_MSG_CASH_AVAILABLE =
	        "You have more than enough cash to upgrade your\n" +
            "armor, upgrade now to make it easier to survive\n" +
            "the battles.";

	private const string DAMAGE_UPGRADE_MSG_CASH_AVAILABLE =
	        "Commander may I give a suggestion? Why not use\n" +
            "your saved up cash to increase your damage.";

	private const string DAMAGE_UPGRADE_MSG_CASH_NOT_AVAILABLE =
	        "Commander may I suggest a damage upgrade so\n" +
	        " your turrets can deal more damage.";
	
	private const string SPEED_UPGRADE_MSG =
	        "Added maneuverability never hurts, upgrade your\n" +
	        "speed to travels distances faster.";
	
	private const string RELOAD_UPGRADE_MSG =
	        "Your ship is a sitting duck while its relaoding.\n" +
	        "Upgrade your reloading system to reduce\n" +
            "reloading time.";

	public TextMesh message;

	/// <summary>
	/// Stored by Show and invoked by the OK or No handler; only the callback from the latest Show
	/// is kept.
	/// </summary>
	Action<bool> onUserChoice;
	
	public void Show(int upgradeID,bool hasCash,Action<bool> onFinish)
	{
		onUserChoice = onFinish;
		// IDs 0 and 1 pick a message by hasCash, 2 and 3 ignore it, and any other ID leaves the
		// previous text in place but still shows the popup.
		switch(upgradeID)
		{
		case 0:
			if(hasCash)
			{
				message.text = DAMAGE_UPGRADE_MSG_CASH_AVAILABLE;
			}
			else
			{
				message.text = DAMAGE_UPGRADE_MSG_CASH_NOT_AVAILABLE;
			}
			break;
		case 1:
			if(hasCash)
			{
				message.text = ARMOR_UPGRADE_MSG_CASH_AVAILABLE;
			}
			else
			{
				message.text = ARMOR_UPGRADE_MSG_CASH_NOT_AVAILABLE;
			}
			break;
		case 2:
			message.text = SPEED_UPGRADE_MSG;
			break;
		case 3:
			message.text = RELOAD_UPGRADE_MSG;
			break;
		}
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
	}
	
	void OnOKPressed()
	{
		// Show must have run first; with no stored callback this call throws.
		onUserChoice(true);
		Hide ();
	}
	
	void OnNoPressed()
	{
		onUserChoice(false);
		Hide();
	}
	
	void Hide()
	{
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
	}
}

/*
 * Drives one store item's card. It shows the item's cost, hit power and currency icon, and
 * switches its buttons among the locked, bought and equipped states read from PreferenceManager.
 * Buying first checks the player's level in the mode chosen by SelectedGameMode, then spends cash
 * or coins. When the balance is short, it starts an in-app purchase sized to cover the gap and, if
 * that purchase is canceled, opens the menu's IAP screen. Analytics events are logged through the
 * GAManager singleton along the way.
 */
using UnityEngine;

public class StoreItemSctipt : MonoBehaviour {

	/// <summary>
	/// Chooses which level the gate in buyItem reads; minimumLeveltoUnlocked is compared with
	/// &gt;=, so reaching exactly that level is enough.
	/// </summary>
	public GAME_MODE SelectedGameMode;
	public int minimumLeveltoUnlocked;
	public enum GAME_MODE{ESCAPE,RIOT,PlayerLevel};

	public TextMesh Unlockmsg;
	public GameObject unlockDialog;
	public Controller3DExample1 player;
	public GameObject EquipButton;
	public GameObject EquippedButton;
	public GameObject UnlockButton;
    public GameObject Lock;

	public int itemNumber;
	public string itemName; 
	public int HitPower;
	public TextMesh HitPowerText;
	public NewStoreScript store;

	public int itemCost;
	/// <summary>
	/// True prices the item in cash and false prices it in coins; this picks the icon, the balance
	/// spent and the pack tiers tried in openInapp.
	/// </summary>
	public bool isCash;
	public TextMesh itemCostText;

	public GameObject cashIcon;
	public GameObject GoldIcon;

	public MainMenu menu;

	// Use this for initialization
	void Start () {
		itemCostText.text = itemCost.ToString ();
		HitPowerText.text = "+" + HitPower.ToString ();
		// Exactly one of the two currency icons is shown.
		cashIcon.SetActive (isCash);
		GoldIcon.SetActive (!isCash);

		refreshItem ();
	}

	/// <summary>
	/// Sets the card from saved state, checked in order. Equipped wins over bought, so an equipped
	/// item shows only the Equipped button, a bought one shows Equip, and anything else shows
	/// Unlock and the lock.
	/// </summary>
	public void refreshItem() {
		if (PreferenceManager.getItemEquipped () == itemNumber) {
			EquipButton.SetActive (false);
			UnlockButton.SetActive (false);
            Lock.SetActive(false);
			EquipButton.SetActive (false);
			EquippedButton.SetActive (true);
		} else if (PreferenceManager.getitemBought (itemNumber)) {
			EquipButton.SetActive (false);
			UnlockButton.SetActive (false);
            Lock.SetActive(false);
			EquipButton.SetActive (true);
			EquippedButton.SetActive (false);
		} else {
			EquipButton.SetActive (false);
			UnlockButton.SetActive (true);
            Lock.SetActive(true);
			EquipButton.SetActive (false);
			EquippedButton.SetActive (false);
		}
	}

	/// <summary>
	/// Saves this item as equipped and asks the store to refresh its items, then switches this card
	/// to the Equipped button directly.
	/// </summary>
	public void setEquipped() {
		PreferenceManager.setItemEquipped (itemNumber);
		store.refreshItems ();

		EquipButton.SetActive (false);
		EquippedButton.SetActive (true);
	}

	/// <summary>
	/// Level gate before spending. For example, with minimumLeveltoUnlocked 5, a Riot level of 4
	/// slides unlockDialog to local x 13 over 0.1 s and sets the hint, while a level of 5 goes on
	/// to BuyItemLocked.
	/// </summary>
	public void buyItem() {

		if (SelectedGameMode == GAME_MODE.ESCAPE) {
			if (PreferenceManager.getEscapeLevel () >= minimumLeveltoUnlocked) {
				BuyItemLocked();
			} else {
			LeanTween.moveLocalX (unlockDialog, 13, 0.1f);
			Unlockmsg.text = "                  Reach Level " + minimumLeveltoUnlocked + " \nat Escape Mode to Equip this item";}
		}else if (SelectedGameMode == GAME_MODE.RIOT) {
			if (PreferenceManager.getRiotLevel () >= minimumLeveltoUnlocked) {
				BuyItemLocked();
			} else {
			LeanTween.moveLocalX (unlockDialog, 13, 0.1f);
			Unlockmsg.text = "                  Reach Level " + minimumLeveltoUnlocked + " \nat Riot Mode to Equip this item";}
		}else if (SelectedGameMode == GAME_MODE.PlayerLevel) {
			// PlayerLevel compares against the overall XP level rather than a per-mode level.
			if (PreferenceManager.getXP_LEVEL () >= minimumLeveltoUnlocked) {				
                BuyItemLocked();
			} else {
			LeanTween.moveLocalX (unlockDialog, 13, 0.1f);
            Unlockmsg.text = "Reach Player level " + minimumLeveltoUnlocked + " \nto Equip this item";}
		}

	}

	/// <summary>
	/// Spends the selected currency if the balance covers itemCost, marking the item bought and
	/// refreshing the store. Otherwise it logs a failure, records the flow string and hands
	/// openInapp a callback that opens the IAP screen.
	/// </summary>
	public void BuyItemLocked()
	{
        // Logged on every attempt before the balance check, so each attempt yields this event plus
        // a Success or Fail one.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Buy:Weapon" + itemNumber);
		if (isCash) {
			// The cash and coin branches mirror each other and differ only in the balance getters,
			// the decrement calls and the message sent to the IAP screen.
			if (PreferenceManager.getPlayerCash () >= itemCost) {
                PreferenceManager.decrementPlayerCash(itemCost);
                PreferenceManager.setitemBought(itemNumber);
                store.refreshItems();
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Buy:Weapon" + itemNumber + ":Success");
            } else {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Buy:Weapon" + itemNumber + ":Fail");
                // Set here and extended by openInapp with the chosen pack, so the Success event
                // logged later carries the whole path.
                Constants.IAPEventFlowString = "MainMenuScreen:Store:Buy:Weapon" + itemNumber + ":Fail";
                
                openInapp(() =>
                    {
                        // Runs only when the in-app purchase is canceled; it blocks menu input,
                        // logs the IAPScreen step and moves the IAP screen to position 0.
                        menu.SetIgnoreInput(true);
                        Constants.IAPEventFlowString ="IAPScreen";
                        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

                        menu.isIAPView = true;
                        menu.IAPScreen.MoveToPostion(0, false, 0, delegate()
                            {
                                // Sent by name, so the IAP screen needs an onGetCash method; the
                                // coin path sends onGetCoins instead.
                                menu.IAPScreen.SendMessage("onGetCash");
                            });
                    });
            }
		} else {
			if (PreferenceManager.getPlayerCoins () >= itemCost) {
                PreferenceManager.decrementPlayerCoins(itemCost);
                PreferenceManager.setitemBought(itemNumber);
                store.refreshItems();
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Buy:Weapon" + itemNumber + ":Success");
            } else {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Buy:Weapon" + itemNumber + ":Fail");
                Constants.IAPEventFlowString = "MainMenuScreen:Store:Buy:Weapon" + itemNumber + ":Fail";
                openInapp(() =>
                    {
                        menu.SetIgnoreInput(true);
                        Constants.IAPEventFlowString ="IAPScreen";
                        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

                        menu.isIAPView = true;
                        menu.IAPScreen.MoveToPostion(0, false, 0, delegate()
                            {
                                menu.IAPScreen.SendMessage("onGetCoins");
                            });
                    });
			}
		}
        // Runs after both success and failure, so the shown balance is reloaded even when nothing
        // was spent.
        menu.reloadCash();
	}
    /// <summary>
    /// Tests pack tiers from smallest up and picks the first whose amount plus the current balance
    /// reaches itemCost. Example: with cash 1000 and cost 5000, 1000+3750 falls short but 1000+7500
    /// passes, so it appends :BuyCash7500 and calls Purchase_Cash2.
    /// </summary>
    private void openInapp(System.Action onAdCashPressed)
    {
        if (isCash)
        {
            if (PreferenceManager.getPlayerCash() + 3750 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 3750;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                // The handler reads IAPEventFlowString when the purchase completes, not when it is
                // added, so later changes to that field appear in the logged event.
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                // Each branch pairs one amount, used in both the test and the flow string, with
                // one Purchase call; change them together.
                InAppHandler.Purchase_Cash1();
                
             }
            else if (PreferenceManager.getPlayerCash() + 7500 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 7500;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash2();
            }
            else if (PreferenceManager.getPlayerCash() + 20000 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 20000;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash3();
            }
            else if (PreferenceManager.getPlayerCash() + 41250 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 41250;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash4();
            }
            else if (PreferenceManager.getPlayerCash() + 62500 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 62500;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash5();
            }
            else if (PreferenceManager.getPlayerCash() + 130000 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 130000;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash6();
            }
            else if (PreferenceManager.getPlayerCash() + 225000 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyCash" + 225000;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Cash7();
            }
            
        }
        else
        {
            // Coin tiers follow the same pattern with smaller packs and a :BuyGold suffix. With 30
            // coins and cost 100, 30+15 and 30+30 fall short but 30+80 passes, calling
            // Purchase_Coins3.
            if (PreferenceManager.getPlayerCoins() + 15 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 15;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins1();
                
            }
            else if (PreferenceManager.getPlayerCoins() + 30 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 30;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins2();
            }
            else if (PreferenceManager.getPlayerCoins() + 80 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 80;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins3();
            }
            else if (PreferenceManager.getPlayerCoins() + 165 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 165;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins4();
            }
            else if (PreferenceManager.getPlayerCoins() + 250 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 250;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins5();
            }
            else if (PreferenceManager.getPlayerCoins() + 520 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 520;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins6();
            }
            else if (PreferenceManager.getPlayerCoins() + 900 >= itemCost)
            {
                Constants.IAPEventFlowString += ":BuyGold" + 900;
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
                InAppHandler.InAppCompleted += () =>
                {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString + ":Success");
                };

                InAppHandler.Purchase_Coins7();
            }
        }


        // Added whichever tier was chosen, including when no tier matched and no purchase was
        // started.
        InAppHandler.InAppCanceled += () =>
        {
            onAdCashPressed();
            
        };
        
    }		
}

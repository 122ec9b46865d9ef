/*
 * Store menu logic: refreshes each StoreItemSctipt, marks the equipped item during init, and opens
 * the purchase panel on coins or cash.
 */
using UnityEngine;

public class NewStoreScript : MonoBehaviour {

	public StoreItemSctipt[] items;
	public MainMenu MenuScript;
	public AnimateTweenUsingPositionArray IAPScreen;
	// Use this for initialization
	void Awake () {

	}

	void Start () {
		
	}

	public void refreshItems(){
		for (int i = 0; i < items.Length; i++) {
			items[i].refreshItem();
		}
	}

	public void refreshItemsForInit(){
		for (int i = 0; i < items.Length; i++) {
			items[i].refreshItem();
			// Compares each item with the stored equipped number, so only matching items are
			// marked equipped.
			if (items[i].itemNumber==PreferenceManager.getItemEquipped()) {
				items[i].setEquipped();
			}
		}
	}
	
	public void ShowInAppPanel (bool gold) {
		MenuScript.isIAPView = true;
		if (gold) {
			Constants.CashSelected=false;
		}else{
			Constants.CashSelected=true;
		}
		// The delegate runs after the panel finishes moving, and it sends onGetCoins for gold or
		// onGetCash otherwise.
		IAPScreen.MoveToPostion(0, false, 0,delegate{ 
			if (gold) {
				IAPScreen.SendMessage("onGetCoins");
			}else{
				IAPScreen.SendMessage("onGetCash");
			}
		});
	}
}

/*
 * Runs the in-app purchase store screen. Tweens switch it between a coin/cash button view and a
 * coin or cash offer panel, and `Scene` records which view is showing so that `onBACK` knows
 * whether to step back to the buttons or close the store. While a transition runs, input is
 * blocked through `MenuScript.SetIgnoreInput`, and a callback passed to one of the tweens unblocks
 * it. Each offer handler logs an analytics design event built from the shared
 * `Constants.IAPEventFlowString`, hooks success and fail logging onto `InAppHandler`, and starts a
 * purchase. Price labels are filled from `Constants.InApp_PriceList` at start and again after a
 * Google inventory query succeeds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class IAPScreenManager : MonoBehaviour {

    /// <summary>
    /// Panels move to index 0 when opened and index 1 when closed, while the coin and cash buttons
    /// move the opposite way, and `onBACK` depends on these pairs to undo what `onGetCoins` and
    /// `onGetCash` did.
    /// </summary>
    public AnimateTweenUsingPositionArray CoinsPanel;
    public AnimateTweenUsingPositionArray CashPanel;
    public AnimateTweenUsingPositionArray CoinsButton;
    public AnimateTweenUsingPositionArray CashButton;
    public AnimateTweenUsingPositionArray IAPScreen;

    /// <summary>
    /// 0 (the default) while the coin and cash buttons show, 1 once a panel has been opened.
    /// </summary>
    private int Scene;

    public MainMenu MenuScript;
    public GameObject backBtn;

    /// <summary>
    /// Each entry's price label is overwritten by `getLocalPrices` when its product id is in the
    /// cached price list.
    /// </summary>
    public InappProduct[] inAppPrices;

	// Use this for initialization
	void Start () {
        // If the cached price list is still empty here, the labels keep their existing text until
        // the inventory query event calls this again.
        getLocalPrices();
	}
	
	// Update is called once per frame
	void Update () {

	}



	private void onGetCoins()
	{
        Scene = 1;

        // Input stays ignored until the callback passed with the coin panel tween runs, so presses
        // made during the transition are dropped.
        MenuScript.SetIgnoreInput(true);

        CoinsPanel.MoveToPostion(0, false, 0.3f, () =>
        {
            MenuScript.SetIgnoreInput(false);
        });

        CoinsButton.MoveToPostion(1, false, 0.2f);
        CashButton.MoveToPostion(1, false, 0f);

        // The back button's collider is switched on one second later, not at once.
        StartCoroutine(ShowBackButtonAfterDelay());

        // The marker is appended and logged only when it is absent, so repeat visits neither grow
        // the string nor log again. For example, a flow string "X" becomes "X:AddGold", and a
        // second visit leaves it as it is. Every later buy event uses this string as its prefix.
        if(!Constants.IAPEventFlowString.Contains("AddGold"))
        {
            Constants.IAPEventFlowString += ":AddGold";
            GAManager.Instance.LogDesignEvent(Constants.IAPEventFlowString);
            
        }
    }

    /// <summary>
    /// Enables only the first `BoxCollider` found under `backBtn`, the same effect
    /// `ShowBackButtonAfterDelay` has without its one-second wait.
    /// </summary>
    void EnableBackBtn()
    {
        backBtn.GetComponentInChildren<BoxCollider>().enabled = true;
    }

    IEnumerator ShowBackButtonAfterDelay()
    {
        yield return new WaitForSeconds(1f);
        backBtn.GetComponentInChildren<BoxCollider>().enabled = true;

    }

    IEnumerator HideBackButtonAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
    }

	/// <summary>
	/// Mirrors `onGetCoins` for the cash panel with the ":AddCash" marker, so both markers can
	/// build up, for example "X:AddGold:AddCash".
	/// </summary>
	private void onGetCash()
	{
		Scene = 1;

        MenuScript.SetIgnoreInput(true);

		CashPanel.MoveToPostion(0, false, 0.3f, () =>
		{
            MenuScript.SetIgnoreInput(false);
		});

		CoinsButton.MoveToPostion(1, false, 0.2f);
		CashButton.MoveToPostion(1, false, 0f);

        StartCoroutine(ShowBackButtonAfterDelay());

        if (!Constants.IAPEventFlowString.Contains("AddCash"))
        {
            Constants.IAPEventFlowString += ":AddCash";
            GAManager.Instance.LogDesignEvent(Constants.IAPEventFlowString);
        }
    }

    /// <summary>
    /// Same panel switch as `onGetCoins`, but with no analytics and no input blocking, so nothing
    /// waits on a tween callback.
    /// </summary>
    private void onGetCoinsNoGa()
    {
        Scene = 1;
        CoinsPanel.MoveToPostion(0, false, 0.3f);

        CoinsButton.MoveToPostion(1, false, 0.2f);
        CashButton.MoveToPostion(1, false, 0f);

        StartCoroutine(ShowBackButtonAfterDelay());
    }

    /// <summary>
    /// Cash counterpart of `onGetCoinsNoGa`: no analytics event and no input blocking.
    /// </summary>
    private void onGetCashNoGa()
    {
        Scene = 1;
        CashPanel.MoveToPostion(0, false, 0.3f);

        CoinsButton.MoveToPostion(1, false, 0.2f);
        CashButton.MoveToPostion(1, false, 0f);
        StartCoroutine(ShowBackButtonAfterDelay());
    }


    /// <summary>
    /// Returns false after closing the whole store (`Scene` 0) and true after stepping back from an
    /// open panel to the buttons (`Scene` 1).
    /// </summary>
    public bool onBACK()
	{
        // In both branches, input is released only by the callback passed with the `CashButton`
        // tween.
        MenuScript.SetIgnoreInput(true);

		if (Scene == 0)
		{
            if (MenuScript != null) {


                // Clears the menu's flag that the store view is showing, since this branch leaves
                // the store.
                MenuScript.isIAPView = false;
            }
			IAPScreen.MoveToPostion(1, false, 0f);
			CoinsButton.MoveToPostion(0, false, 2f);
			CashButton.MoveToPostion(0, false, 2f, () =>
			{
                MenuScript.SetIgnoreInput(false);
			});
           
            StartCoroutine(HideBackButtonAfterDelay());
            return(false);
		}
		else
		{
			// `Scene` is reset first so that the next back press takes the closing branch.
			Scene = 0;

			CoinsButton.MoveToPostion(0, false, 0.5f);
			CashButton.MoveToPostion(0, false, 0.5f, () =>
			{
                MenuScript.SetIgnoreInput(false);
			});

			// Both panels are sent to index 1 whichever one was open, so this branch doesn't need
			// to know which panel it is closing.
			CoinsPanel.MoveToPostion(1, false, 0f);
			CashPanel.MoveToPostion(1, false, 0f);
		}
        
        return(true);
	}

   
    /// <summary>
    /// Logs an event named like "&lt;flow&gt;:BuyEnergy10" before the purchase starts; the number
    /// is joined with no separator. The handlers added to `InAppHandler`'s static events log the
    /// same name with ":Fail" or ":Success" when it raises cancel or completion.
    /// </summary>
    void Energy1Selected()
    {
       
        string gaString = Constants.IAPEventFlowString + ":BuyEnergy" + 10;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Energy1();
    }


    /// <summary>
    /// The gold offers repeat the energy pattern with ":BuyGold" and a fixed number per method, for
    /// example "&lt;flow&gt;:BuyGold15". That number is written into the event name here and is not
    /// read from the purchase result.
    /// </summary>
    void Offer1Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 15;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins1();
    }
    void Offer2Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 30;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins2();
    }
    void Offer3Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 80;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins3();
    }
    void Offer4Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 165;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins4();
    }
    void Offer5Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 250;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins5();
    }
    void Offer6Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 520;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins6();
    }
    /// <summary>
    /// Named 6a but starts `Purchase_Coins7`, so the method numbering and the purchase numbering
    /// differ from this point on.
    /// </summary>
    void Offer6aSelected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + 900;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Coins7();
    }
    void Offer6bSelected()
    {
    }

    /// <summary>
    /// Cash offers use ":BuyCash", for example "&lt;flow&gt;:BuyCash3750", and otherwise follow the
    /// gold pattern.
    /// </summary>
    void Offer7Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 3750;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash1();
    }
    void Offer8Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 7500;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash2();
    }
    void Offer9Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 20000;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash3();
    }
    void Offer10Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 41250;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash4();
    }
    void Offer11Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 62500;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash5();
    }
    void Offer12Selected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 130000;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash6();
    }
    /// <summary>
    /// Named 12a but starts `Purchase_Cash7`, the same offset as `Offer6aSelected`.
    /// </summary>
    void Offer12aSelected()
    {
        string gaString = Constants.IAPEventFlowString + ":BuyCash" + 225000;
        GAManager.Instance.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>{
            GAManager.Instance.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash7();
    }
    void Offer12bSelected()
    {
    }
    /// <summary>
    /// Starts the purchase and then logs a name built from the level number instead of the flow
    /// string, for example level 5 gives "Level5:Store:RemoveAds". No success or fail logging is
    /// hooked here.
    /// </summary>
    void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
        GAManager.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");
    }

    #region ProductIDAndPrice
    /// <summary>
    /// Serializable so the `inAppPrices` array can be filled in the Inspector, pairing a store
    /// product id with the object whose `TextMesh` shows its price.
    /// </summary>
    [System.Serializable]
    public class InappProduct{
        public string productId;
        public GameObject priceText;
    }

    /// <summary>
    /// Does nothing while the cached list is empty. Otherwise it updates only the products whose id
    /// is a key in the list and leaves the others unchanged.
    /// </summary>
    public void getLocalPrices(){
        if (Constants.InApp_PriceList.Count > 0){
            for (int i = 0; i<inAppPrices.Length; i++){
                if (Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId))
                {
                    // `priceText` must carry a `TextMesh`, or `GetComponent` returns null and this
                    // assignment throws.
                    inAppPrices[i].priceText.GetComponent<TextMesh>().text = Constants.InApp_PriceList[inAppPrices[i].productId];
                }
            }

        }
    }

    /// <summary>
    /// Subscribing here and unsubscribing in `OnDisable` keeps a disabled screen from receiving
    /// inventory events.
    /// </summary>
    void OnEnable(){
    	GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
    }
    
    
    void OnDisable(){
    	GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases,List<GoogleSkuInfo> skus){
        // Invoked by method name, so renaming `getLocalPrices` stops this refresh without a
        // compile error. The purchase and sku lists passed in are not read; prices come from
        // `Constants.InApp_PriceList`.
        Invoke("getLocalPrices", 0.2f);
    }
    #endregion



	
}

/*
 * Connects the game to Google Play billing. initialize starts the billing library once per
 * process, and while a handler is enabled it listens to the billing events. When billing is
 * supported, or a purchase fails because the item is already owned, it queries inventory for all
 * sixteen product ids. Each owned or newly completed purchase is sent to the server for
 * verification. Verified consumables are consumed and credited, and the quantity is reported
 * through CashPurchased; verified ad removal sets areAdsDisabled and raises
 * AdStatusRecieved(true). The static Purchase_* methods only start a purchase, and every result
 * comes back through the event handlers.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;

public class InAppHandler : MonoBehaviour
{

	#region Inapp IDs

	//Android Test item
	public const string InAppID_Energy1 = "android.test.purchased";
	public const string InAppID_Coins1 = "scem.energy";

	//InApp IDs
	public const string InAppID_AdRemoval = "fes0001";
	public const string InAppID_Coins2 = "fes0002";
	public const string InAppID_Coins3 = "fes0003";
	public const string InAppID_Coins4 = "fes0004";
	public const string InAppID_Coins5 = "fes0005";
	public const string InAppID_Coins6 = "fes0006";
	public const string InAppID_Coins7 = "fes0007";

	public const string InAppID_Cash1 = "fes0008";
	public const string InAppID_Cash2 = "fes0009";
	public const string InAppID_Cash3 = "fes0010";
	public const string InAppID_Cash4 = "fes0011";
	public const string InAppID_Cash5 = "fes0012";
	public const string InAppID_Cash6 = "fes0013";
	public const string InAppID_Cash7 = "fes0014";


	//Qty
	public const int Energy1 = 10;
	public const int Coins1 = 15;
	public const int Coins2 = 30;
	public const int Coins3 = 80;
	public const int Coins4 = 165;
	public const int Coins5 = 250;
	public const int Coins6 = 520;
	public const int Coins7 = 900;

	public const int Cash1 = 3750;
	public const int Cash2 = 7500;
	public const int Cash3 = 20000;
	public const int Cash4 = 41250;
	public const int Cash5 = 62500;
	public const int Cash6 = 130000;
	public const int Cash7 = 225000;
	#endregion


	#region Delegates - Public

	/// <summary>
	/// Each starts with an empty delegate so the handlers below can raise it even when no screen
	/// has subscribed.
	/// </summary>
	public static event Action<bool> AdStatusRecieved = delegate {}; //recives the status of the disabled ads
	public static event Action<int>  CashPurchased    = delegate {};	//To recieived the qty of cash purcahses
	public static event Action       InAppCanceled    = delegate {};	//To recieived the state of purchase cancelation
	public static event Action       InAppCompleted   = delegate {};	//To recieived the state of purchase completion
	public static event Action       ContinuePurchased;
	public static event Action       AirstrikePurchased;
	
	#endregion

	/// <summary>
	/// Set to true once billing reports support, just before the first inventory query.
	/// </summary>
	public static bool ShouldQueryInventory = false;
	/// <summary>
	/// Static, so it is shared by every handler instance; it only becomes true after the server
	/// verifies the ad removal product.
	/// </summary>
	public static bool areAdsDisabled = false;
	
	private bool doneInit = false;
	private bool shownOnce = false;
	/// <summary>
	/// Static guard shared by every caller of initialize, including the store screen, so the
	/// billing library is started at most once per process.
	/// </summary>
	private static bool initialized = false;



	/// <summary>
	/// DontDestroyOnLoad keeps this object, and with it the billing event subscriptions made in
	/// OnEnable, alive across scene loads.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad (this);
		initialize();
	}



	#region Inapp Section

	/// <summary>
	/// The first call starts billing and sets the flag; each later call only logs, so any number of
	/// scripts can call it safely in any order.
	/// </summary>
	public static void initialize()
	{

		if (!initialized) {

		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";


		Prime31.GoogleIAB.init( key );
		Debug.Log("after init");

			initialized = true;
		} else {
			Debug.Log("InAppHandler: InApp Already initialized.");
		}

	

	}

	/// <summary>
	/// The billing manager's events are static, so each handler subscribed here must be removed in
	/// OnDisable, or a disabled or destroyed instance would still receive callbacks.
	/// </summary>
	void OnEnable()
	{
		// Listen to all billing events
		
		// Store
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
	}
	
	void OnDisable ()
	{
		// Remove all event handlers
		
		// Store
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void OnDestroy()
	{

	}
	
	
	void itemDataRequestFailedEvent()
	{
		Debug.Log( "InAppHandler: itemDataRequestFailedEvent" );
	}
	
	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "InAppHandler: purchaseUpdatesRequestFailedEvent" );
	}

	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "InAppHandler: onSdkAvailableEvent. isTestMode: " + isTestMode );
	}
	
	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "InAppHandler: onGetUserIdResponseEvent: " + userId );
	}
	
	/// <summary>
	/// Billing is usable, so this asks for prices and owned purchases of all sixteen products (1
	/// test, 7 coin, 7 cash and 1 ad removal). The answer arrives in queryInventorySucceededEvent
	/// or queryInventoryFailedEvent.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "InAppHandler: billingSupportedEvent" );

		ShouldQueryInventory = true;
		
		GoogleIAB.queryInventory( new string[] { InAppID_Energy1, 
			InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,
			InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7, InAppID_AdRemoval} );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "InAppHandler: billingNotSupportedEvent: " + error );
	}
	


	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "InAppHandler: purchaseSucceededEvent: " + purchase );
	}


	
	/// <summary>
	/// Stores each product's store price string in Constants.InApp_PriceList under its product id,
	/// overwriting any earlier value. It then sends every purchase the store still lists as owned
	/// back through server verification. A consumable that was paid for but never consumed is
	/// credited and consumed on this pass, and ad removal, which is never consumed, is restored
	/// each time.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{

		Debug.Log(string.Format( "InAppHandler: queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		for (int i = 0; i < skus.Count; i++) {
			Constants.InApp_PriceList[skus[i].productId] = skus[i].price;
		}
		
		for (int i = 0; i < purchases.Count; i++) {
			var purch = purchases[i];
			verifyReceiptForAndroid(purch.originalJson, purch.signature);
		}

		// Gives listeners an answer even when no ad removal is owned; a verified ad removal later
		// raises true instead.
		if (!areAdsDisabled)
		{
			AdStatusRecieved(false);//ad status false
		}
	}

	/// <summary>
	/// Consuming the test product makes the store allow it to be bought again.
	/// </summary>
	public static void consumeAndroidTestPurchase()
	{
		GoogleIAB.consumeProduct( InAppHandler.InAppID_Energy1 );
		Debug.Log( "InAppHandler: consumeAndroidTestPurchase code" );
	}
	
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log( "InAppHandler: queryInventoryFailedEvent: " + error );
		// A failed query still reports ads as active unless a removal was already verified, so the
		// ad status is never left unanswered.
		if (!areAdsDisabled)
		{
			AdStatusRecieved(false);//ad status false
		}
	}
	
	/// <summary>
	/// A fresh purchase goes through the same server check as the owned purchases found by the
	/// inventory query.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "InAppHandler: purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		verifyReceiptForAndroid(purchaseData, signature);
	}

	/// <summary>
	/// Sends the raw purchase JSON and its signature to the server. Only a Success code grants
	/// anything, and it uses the sku the server returns. Any other code only logs, so the product
	/// stays owned and unconsumed. It will appear again in the next inventory query and be verified
	/// again.
	/// </summary>
	public void verifyReceiptForAndroid(string purchaseData, string signature){
		Debug.Log( "InAppHandler: verifyReceiptForAndroid. purchaseData: " + purchaseData + ", signature: " + signature );
		// call our server and verify the signature. If it's verified on the server then go ahead and consume the product
		ServerCallHandler.VerifyInappPurchase( this, purchaseData, signature, (ServerConstants.ResponceStatusCodes code, string msg, string sku) => {
			switch( code )
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog( "Verification Success: " + msg );
				Debug.Log( "InAppHandler: Purchase successful with Product_id: "+ sku);
				updateDataOnInAppSuccess(sku);
				
				break;
				
			default:
				ServerCallHandler.PrintMessageInLog( "InAppHandler: Verification Failed: " + msg );

				Debug.Log("InAppHandler: Verification Failed: "+sku);
				break;
			}
		});
	}

	/// <summary>
	/// InAppCompleted fires first and is then reset to an empty delegate, which drops every
	/// subscriber. Each listener hears at most one completion and must subscribe again for the next
	/// purchase. The sku then picks one branch. For example, fes0005 requests consumption, adds 250
	/// coins and raises CashPurchased(250). A sku that matches no branch gets only the completion
	/// event.
	/// </summary>
	private void updateDataOnInAppSuccess(string purchase)
	{
		Debug.Log( "InAppHandler: purchaseSucceededEvent: " + purchase );
		InAppCompleted();
		InAppCompleted = delegate { };

		// The two test products refill energy instead of adding coins but still report their
		// quantity, 10 or 15, through CashPurchased.
		if(purchase.Equals(InAppID_Energy1))
		{
			Debug.Log("InAppHandler: purchase : android.test.purchased");
			// Consumption is only requested here; its result comes later through the consume
			// events, which only log, so the credit below does not wait for it.
			GoogleIAB.consumeProduct(InAppID_Energy1);
		
			EnergyManager.FillEnergy();
			
			CashPurchased(InAppHandler.Energy1);
		}
		else if(purchase.Equals(InAppID_Coins1))
		{
			Debug.Log("InAppHandler: purchase : scem.energy");
			GoogleIAB.consumeProduct(InAppID_Coins1);
			
			EnergyManager.FillEnergy();
			
			CashPurchased(InAppHandler.Coins1);
		}		
		else if(purchase.Equals(InAppID_Coins2))
		{
			GoogleIAB.consumeProduct(InAppID_Coins2);
			PreferenceManager.incrementPlayerCoins(Coins2);
			CashPurchased(InAppHandler.Coins2);
		}
		else if(purchase.Equals(InAppID_Coins3))
		{
			GoogleIAB.consumeProduct(InAppID_Coins3);
			PreferenceManager.incrementPlayerCoins(Coins3);
			CashPurchased(InAppHandler.Coins3);
		}
		else if(purchase.Equals(InAppID_Coins4))
		{
			GoogleIAB.consumeProduct(InAppID_Coins4);
			PreferenceManager.incrementPlayerCoins(Coins4);
			CashPurchased(InAppHandler.Coins4);
		}
		else if(purchase.Equals(InAppID_Coins5))
		{
			GoogleIAB.consumeProduct(InAppID_Coins5);
			PreferenceManager.incrementPlayerCoins(Coins5);
			CashPurchased(InAppHandler.Coins5);
		}
		else if(purchase.Equals(InAppID_Coins6))
		{
			GoogleIAB.consumeProduct(InAppID_Coins6);
			PreferenceManager.incrementPlayerCoins(Coins6);
			CashPurchased(InAppHandler.Coins6);
		}
		else if(purchase.Equals(InAppID_Coins7))
		{
			GoogleIAB.consumeProduct(InAppID_Coins7);
			PreferenceManager.incrementPlayerCoins(Coins7);
			CashPurchased(InAppHandler.Coins7);
		}
		else if(purchase.Equals(InAppID_Cash1))
		{
			GoogleIAB.consumeProduct(InAppID_Cash1);
			PreferenceManager.incrementPlayerCash(Cash1);
			CashPurchased(InAppHandler.Cash1);
		}
		else if(purchase.Equals(InAppID_Cash2))
		{
			GoogleIAB.consumeProduct(InAppID_Cash2);
			PreferenceManager.incrementPlayerCash(Cash2);
			CashPurchased(InAppHandler.Cash2);
		}
		else if(purchase.Equals(InAppID_Cash3))
		{
			GoogleIAB.consumeProduct(InAppID_Cash3);
			PreferenceManager.incrementPlayerCash(Cash3);
			CashPurchased(InAppHandler.Cash3);
		}
		else if(purchase.Equals(InAppID_Cash4))
		{
			GoogleIAB.consumeProduct(InAppID_Cash4);
			PreferenceManager.incrementPlayerCash(Cash4);
			CashPurchased(InAppHandler.Cash4);
		}
		else if(purchase.Equals(InAppID_Cash5))
		{
			GoogleIAB.consumeProduct(InAppID_Cash5);
			PreferenceManager.incrementPlayerCash(Cash5);
			CashPurchased(InAppHandler.Cash5);
		}
		else if(purchase.Equals(InAppID_Cash6))
		{
			GoogleIAB.consumeProduct(InAppID_Cash6);
			PreferenceManager.incrementPlayerCash(Cash6);
			CashPurchased(InAppHandler.Cash6);
		}
		else if(purchase.Equals(InAppID_Cash7))
		{
			GoogleIAB.consumeProduct(InAppID_Cash7);
			PreferenceManager.incrementPlayerCash(Cash7);
			CashPurchased(InAppHandler.Cash7);
		}
		else if(purchase.Equals(InAppID_AdRemoval))
		{
			// Ad removal is not consumed, so it stays owned and is restored by every later
			// inventory query.
			areAdsDisabled = true;
			AdStatusRecieved(true);
		}
	}
	
	/// <summary>
	/// Handles a failed purchase by checking the error text, not errorcode. "Item Already Owned"
	/// means an earlier purchase of that product was never consumed, so the inventory query
	/// re-verifies it and then credits and consumes it. Every other failure raises InAppCanceled
	/// once and then clears its subscribers, just as InAppCompleted is cleared.
	/// </summary>
	void purchaseFailedEvent( string error, int errorcode )
	{

		
		Debug.Log( "InAppHandler: purchaseFailedEvent: " + error );

		if(error.Contains("Item Already Owned"))
		{
			Debug.Log("InAppHandler: Item Already Owned, now querying");
			GoogleIAB.queryInventory( new string[] { InAppID_Energy1, 
				InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,
				InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7, InAppID_AdRemoval} );
		}
		else
		{
			InAppCanceled();
			InAppCanceled = delegate{};	
		}
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "InAppHandler: consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "InAppHandler: consumePurchaseFailedEvent: " + error );
	}

	/// <summary>
	/// Each Purchase_* method only opens the store's purchase flow for its product id; success,
	/// failure or verification is handled later by the event handlers above.
	/// </summary>
	public static void Purchase_AdRemoval()
	{
		Debug.Log("InAppHandler: Purchasing ad removal");
		GoogleIAB.purchaseProduct(InAppID_AdRemoval);
	}

	public static void Purchase_Cash1()
	{
			GoogleIAB.purchaseProduct(InAppID_Cash1);
	}
	
	public static void Purchase_Cash2()
	{
			GoogleIAB.purchaseProduct(InAppID_Cash2);
	}
	
	public static void Purchase_Cash3()
	{
			GoogleIAB.purchaseProduct(InAppID_Cash3);
	}
	
	public static void Purchase_Cash4()
	{
			GoogleIAB.purchaseProduct(InAppID_Cash4);
	}
	
	public static void Purchase_Cash5()
	{
			GoogleIAB.purchaseProduct(InAppID_Cash5);
	}

	public static void Purchase_Cash6()
	{
		GoogleIAB.purchaseProduct(InAppID_Cash6);
	}
	
	public static void Purchase_Cash7()
	{
		GoogleIAB.purchaseProduct(InAppID_Cash7);
	}

	public static void Purchase_Energy1()
	{
		GoogleIAB.purchaseProduct(InAppID_Energy1);
	}
	
	public static void Purchase_Coins1()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins1);
	}
	
	
	public static void Purchase_Coins2()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins2);
	}
	
	public static void Purchase_Coins3()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins3);
	}
	
	public static void Purchase_Coins4()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins4);
	}
	
	public static void Purchase_Coins5()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins5);
	}

	public static void Purchase_Coins6()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins6);
	}
	
	public static void Purchase_Coins7()
	{
		GoogleIAB.purchaseProduct(InAppID_Coins7);
	}

	/// <summary>
	/// Runs the same sixteen-product query as billingSupportedEvent, so owned purchases are
	/// re-verified and ad removal is restored.
	/// </summary>
	public static void RestorePurchases()
	{
		GoogleIAB.queryInventory( new string[] { InAppID_Energy1, 
			InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,
			InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6, InAppID_Cash7, InAppID_AdRemoval} );
	}
	
	//IOS - iPhone
	private void purchaseSuccessfulEvent_iOS(string productID)
	{
		// Only raises CashPurchased with the matching quantity; it neither consumes products nor
		// changes stored balances. Product ids without a branch, such as fes0005 to fes0007 and
		// the ad removal, raise nothing.
		Debug.Log("*****purchaseSuccessfulEvent: "+productID);
		if(productID.Equals(InAppID_Energy1))
		{
			CashPurchased(InAppHandler.Energy1);
		}
		else if(productID.Equals(InAppID_Coins1))
		{
			
			CashPurchased(InAppHandler.Coins1);
		}
		else if(productID.Equals(InAppID_Coins2))
		{
			CashPurchased(InAppHandler.Coins2);
		}
		else if(productID.Equals(InAppID_Coins3))
		{
			CashPurchased(InAppHandler.Coins3);
		}
		else if(productID.Equals(InAppID_Coins4))
		{
			
			CashPurchased(InAppHandler.Coins4);
		}
		else if(productID.Equals(InAppID_Cash1))
		{
			CashPurchased(InAppHandler.Cash1);
		}
		else if(productID.Equals(InAppID_Cash2))
		{
			CashPurchased(InAppHandler.Cash2);
		}
		else if(productID.Equals(InAppID_Cash3))
		{
			
			CashPurchased(InAppHandler.Cash3);
		}
		else if(productID.Equals(InAppID_Cash4))
		{
			CashPurchased(InAppHandler.Cash4);
		}
	}
	
	private void purchaseFailureEvent_iOS(string productID)
	{
		// Logs the failure only; no cancel event is raised.
		Debug.Log("IOS: ******Store purchase fail");
	}
	#endregion

}

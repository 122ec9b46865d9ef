// In-app purchases: billing set up once, prices from the inventory, offers bought, the receipt
// verified by the game server, the purchase consumed and its coins, cash or energy granted.
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using Prime31;
using UnityEngine;
using Xunit;

public class InAppTests : GameTest
{
    /// <summary>
    /// Filled by the static handlers that the constructor subscribes. xUnit builds a new class
    /// instance for each test, so every test starts with an empty list and zero counts.
    /// </summary>
    readonly List<int> cashPurchased = new List<int>();
    int completed, canceled;

    /// <summary>
    /// The events are static, so they fire for purchases made through any InAppHandler in the
    /// scene.
    /// </summary>
    public InAppTests()
    {
        InAppHandler.CashPurchased += n => cashPurchased.Add(n);
        InAppHandler.InAppCompleted += () => completed++;
        InAppHandler.InAppCanceled += () => canceled++;
    }

    /// <summary>
    /// A two-position slider that starts at its second position, (0,50,0). The tests read it back
    /// there when closed and at zero when open.
    /// </summary>
    static AnimateTweenUsingPositionArray Slider(string name)
    {
        var a = Make<AnimateTweenUsingPositionArray>(name);
        a.positionTarget = new[] { new Vector3(0, 0, 0), new Vector3(0, 50, 0) };
        a.transform.localPosition = new Vector3(0, 50, 0);
        return a;
    }

    // The menu's billing handler and its IAP screen with price labels for the given SKUs.
    static IAPScreenManager Menu(params string[] priced)
    {
        // The billing handler sits on its own object named InAppHandler.
        Make<InAppHandler>("InAppHandler");
        var iap = Slider("IAPScreen").gameObject.AddComponent<IAPScreenManager>();
        var menuGo = new GameObject("Menu");
        // The menu object stays inactive, so Unity runs none of MainMenu's startup here. The IAP
        // screen and MainMenu share one slider.
        menuGo.SetActive(false);
        iap.MenuScript = menuGo.AddComponent<MainMenu>();
        iap.IAPScreen = iap.MenuScript.IAPScreen = iap.GetComponent<AnimateTweenUsingPositionArray>();
        iap.CoinsPanel = Slider("CoinsPanel");
        iap.CashPanel = Slider("CashPanel");
        iap.CoinsButton = Slider("CoinsButton");
        iap.CashButton = Slider("CashButton");
        iap.backBtn = new GameObject("Back");
        // The back button's collider is on a child, where the test finds it after onGetCoins.
        new GameObject("Collider", typeof(BoxCollider)).transform.SetParent(iap.backBtn.transform);
        // One TextMesh label for each SKU passed in. A SKU missing from the inventory keeps an
        // empty label.
        iap.inAppPrices = priced.Select(sku => new IAPScreenManager.InappProduct { productId = sku, priceText = new GameObject(sku, typeof(TextMesh)) }).ToArray();
        return iap;
    }

    /// <summary>
    /// First throws when no label has that SKU.
    /// </summary>
    static string Price(IAPScreenManager iap, string sku) { return iap.inAppPrices.First(p => p.productId == sku).priceText.GetComponent<TextMesh>().text; }

    [Fact]
    public void PaidOfferIsVerifiedConsumedAndGrantedWithPricesFromTheInventory()
    {
        // TestPaid makes purchases succeed. Only Cash2 and Coins3 get inventory prices.
        GoogleIAB.TestPaid = true;
        GoogleIAB.TestSkuDetails.Add(new GoogleSkuInfo { productId = InAppHandler.InAppID_Cash2, price = "$1.99" });
        GoogleIAB.TestSkuDetails.Add(new GoogleSkuInfo { productId = InAppHandler.InAppID_Coins3, price = "$2.99" });
        var iap = Menu(InAppHandler.InAppID_Cash2, InAppHandler.InAppID_Coins3, InAppHandler.InAppID_Cash7);
        StandIn.Run(0.5f);

        // Inventory prices go into the shared price list and onto the matching labels. Cash7 has
        // no inventory entry, so its label stays "".
        Assert.Equal("$1.99", Constants.InApp_PriceList[InAppHandler.InAppID_Cash2]);
        Assert.Equal("$1.99", Price(iap, InAppHandler.InAppID_Cash2));
        Assert.Equal("$2.99", Price(iap, InAppHandler.InAppID_Coins3));
        Assert.Equal("", Price(iap, InAppHandler.InAppID_Cash7));

        // The flow string becomes the prefix of the analytics event, giving
        // "IAPScreen:BuyCash7500:Success".
        Constants.IAPEventFlowString = "IAPScreen";
        // On this screen Offer8 is the 7500 cash pack. Its receipt is verified under fes0009, then
        // the purchase is consumed and granted once: one CashPurchased(7500), one completion and
        // no cancel.
        iap.SendMessage("Offer8Selected");
        StandIn.Run(0.2f);

        Assert.Equal(7500, PreferenceManager.getPlayerCash());
        Assert.Equal(new[] { 7500 }, cashPurchased);
        Assert.Equal(1, completed);
        Assert.Equal(0, canceled);
        Assert.Contains(Debug.Entries, e => e.message == "ServerCallHandler: Verification Success: receipt verified for fes0009");
        Assert.Contains(Debug.Entries, e => e.message.StartsWith("InAppHandler: consumePurchaseSucceededEvent"));
        Assert.Contains(GA_Wrapper.Events, e => e.EventId == "IAPScreen:BuyCash7500:Success");
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void UnpaidPurchaseIsCanceledAndGrantsNothing()
    {
        // Without TestPaid the purchase fails. That gives one cancel and no grant, coins stay at
        // 5, and the failure is logged as BuyGold30.
        var iap = Menu();
        StandIn.Run(0.2f);
        Constants.IAPEventFlowString = "IAPScreen";

        iap.SendMessage("Offer2Selected");
        StandIn.Run(0.2f);

        Assert.Equal(1, canceled);
        Assert.Equal(0, completed);
        Assert.Empty(cashPurchased);
        Assert.Equal(5, PreferenceManager.getPlayerCoins());
        Assert.Contains(GA_Wrapper.Events, e => e.EventId == "IAPScreen:BuyGold30:Fail");
    }

    [Fact]
    public void RemoveAdsIsCanceledUnpaidAndAVerifiedPurchaseDisablesAds()
    {
        Make<InAppHandler>("InAppHandler");
        var s = MenuScene.Build();
        StandIn.Run(0.2f);

        // The first buy is unpaid and the second is paid. Only the paid, verified purchase sets
        // AdsRemoved.
        s.iap.SendMessage("removeAdsSelected");
        StandIn.Run(0.2f);
        Assert.Equal(1, canceled);
        Assert.False(PreferenceManager.AdsRemoved);

        GoogleIAB.TestPaid = true;
        s.iap.SendMessage("removeAdsSelected");
        StandIn.Run(0.2f);
        Assert.Contains(Debug.Entries, e => e.message == "ServerCallHandler: Verification Success: receipt verified for " + InAppHandler.InAppID_AdRemoval);
        Assert.True(PreferenceManager.AdsRemoved);
    }

    [Fact]
    public void BillingIsInitialisedOnceAndQueriedOnce()
    {
        Menu();
        // The handler created by Menu has already set billing up, so both explicit calls log
        // "Already initialized". Three attempts therefore give one setup and one supported query.
        InAppHandler.initialize();
        StandIn.Run(0.2f);
        InAppHandler.initialize();
        StandIn.Run(0.2f);

        Assert.Single(Debug.Entries, e => e.message == "after init");
        Assert.Single(Debug.Entries, e => e.message == "InAppHandler: billingSupportedEvent");
        Assert.Equal(2, Debug.Entries.Count(e => e.message == "InAppHandler: InApp Already initialized."));
    }

    [Fact]
    public void EachOfferButtonBuysItsOwnPack()
    {
        GoogleIAB.TestPaid = true;
        var energy = Make<EnergyManager>();
        var iap = Menu();
        StandIn.Run(0.2f);
        // For each button: the coins and cash it adds, and whether it fills energy.
        var offers = new (string button, int coins, int cash, bool fills)[]
        {
            ("Energy1Selected", 0, 0, true), ("Offer1Selected", 0, 0, true), ("Offer2Selected", 30, 0, false),
            ("Offer3Selected", 80, 0, false), ("Offer4Selected", 165, 0, false), ("Offer5Selected", 250, 0, false),
            ("Offer6Selected", 520, 0, false), ("Offer6aSelected", 900, 0, false), ("Offer7Selected", 0, 3750, false),
            ("Offer8Selected", 0, 7500, false), ("Offer9Selected", 0, 20000, false), ("Offer10Selected", 0, 41250, false),
            ("Offer11Selected", 0, 62500, false), ("Offer12Selected", 0, 130000, false), ("Offer12aSelected", 0, 225000, false),
        };
        foreach (var offer in offers)
        {
            int coins = PreferenceManager.getPlayerCoins(), cash = PreferenceManager.getPlayerCash();
            // Energy is dropped to 0.2 before each buy, so a fill shows as 1 and anything else
            // leaves 0.2.
            PreferenceManager.setEnergyValue(0.2f);
            iap.SendMessage(offer.button);
            StandIn.Run(0.2f);
            // The button name is part of both tuples, so a failing assertion shows which offer
            // went wrong.
            Assert.Equal((offer.button, coins + offer.coins, cash + offer.cash, offer.fills ? 1f : 0.2f),
                (offer.button, PreferenceManager.getPlayerCoins(), PreferenceManager.getPlayerCash(), PreferenceManager.getEnergyValue()));
        }
        // CashPurchased fires once per pack with its amount, including the two energy packs as 10
        // and 15.
        Assert.Equal(new[] { 10, 15, 30, 80, 165, 250, 520, 900, 3750, 7500, 20000, 41250, 62500, 130000, 225000 }, cashPurchased);
    }

    [Fact]
    public void APurchaseLeftUnconsumedIsGrantedWhenBuyingItAgain()
    {
        GoogleIAB.TestPaid = true;
        InAppHandler.initialize();
        InAppHandler.Purchase_Cash1();   // nothing listens: the answer is lost, the pack stays owned
        StandIn.Run(0.2f);
        var iap = Menu();
        StandIn.Run(0.2f);
        // With nobody listening, the earlier purchase granted nothing.
        Assert.Equal(0, PreferenceManager.getPlayerCash());

        // Buying the owned pack again hits "already owned" and queries the inventory. The owned
        // purchase is then granted, 3750 cash, with no cancel.
        iap.SendMessage("Offer7Selected");
        StandIn.Run(0.3f);

        Assert.Contains(Debug.Entries, e => e.message == "InAppHandler: Item Already Owned, now querying");
        Assert.Equal(3750, PreferenceManager.getPlayerCash());
        Assert.Equal(0, canceled);
        iap.SendMessage("Offer7Selected");   // consumed, so it can be bought again
        StandIn.Run(0.3f);
        // 3750 + 3750 = 7500 after the second, separate purchase.
        Assert.Equal(7500, PreferenceManager.getPlayerCash());
    }

    [Fact]
    public void AReceiptTheServerRejectsGrantsNothing()
    {
        GoogleIAB.TestPaid = true;
        Menu();
        StandIn.Run(0.2f);
        var handler = Object.FindObjectOfType<InAppHandler>();

        // The server rejects the forged signature, so there is no cash and no completion.
        handler.verifyReceiptForAndroid("{\"productId\":\"fes0014\"}", "forged");
        StandIn.Run(0.2f);

        Assert.Equal(0, PreferenceManager.getPlayerCash());
        Assert.Equal(0, completed);
        Assert.Contains(Debug.Entries, e => e.message == "ServerCallHandler: InAppHandler: Verification Failed: receipt signature is not valid");
    }

    [Fact]
    public void BackClosesTheOfferPanelThenTheIapScreen()
    {
        var iap = Menu();
        // The menu is told the IAP screen is open, as if it had been opened from the menu.
        iap.MenuScript.isIAPView = true;
        Constants.IAPEventFlowString = "IAPScreen";
        // onGetCoins slides the coins panel in, enables the back collider and appends ":AddGold"
        // to the flow string.
        iap.SendMessage("onGetCoins");
        StandIn.Run(1.5f);
        Assert.Equal(Vector3.zero, iap.CoinsPanel.transform.localPosition);
        Assert.True(iap.backBtn.GetComponentInChildren<BoxCollider>().enabled);
        Assert.Equal("IAPScreen:AddGold", Constants.IAPEventFlowString);

        // The first back closes the open panel and returns true. The second finds no panel,
        // returns false and closes the whole IAP screen, clearing isIAPView.
        Assert.True(iap.onBACK());
        StandIn.Run(1f);
        Assert.Equal(new Vector3(0, 50, 0), iap.CoinsPanel.transform.localPosition);

        Assert.False(iap.onBACK());
        StandIn.Run(3f);
        Assert.False(iap.MenuScript.isIAPView);
        Assert.Equal(new Vector3(0, 50, 0), iap.transform.localPosition);
    }

    [Fact]
    public void OldIapPopupShowsTheChosenPanelAndRefreshesBalancesOnPurchase()
    {
        GoogleIAB.TestPaid = true;
        Make<InAppHandler>();
        PreferenceManager.setPlayerCoins(12);
        Constants.CashSelected = true;
        var go = new GameObject("IAPPopup");
        // Kept inactive while its fields are set, so they are in place before Unity enables the
        // popup.
        go.SetActive(false);
        var popup = go.AddComponent<InAppScreenHandler>();
        popup.coinCurrency = Make<TextMesh>();
        popup.cashCurrency = Make<TextMesh>();
        popup.CoinsPanel = new GameObject("Coins");
        popup.CashPanel = new GameObject("Cash");
        go.SetActive(true);
        StandIn.Run(1.2f);
        // CashSelected picks the cash panel. After 1.2 s the popup sits at y = 20 and shows the 12
        // coins.
        Assert.True(popup.CashPanel.activeSelf && !popup.CoinsPanel.activeSelf);
        Assert.Equal(20f, go.transform.localPosition.y, 3);
        Assert.Equal("12", popup.coinCurrency.text);

        // Here Offer2Selected buys 7500 cash, unlike Offer2Selected on the IAP screen, which buys
        // 30 coins. The cash label refreshes while the coins stay at 12.
        popup.SendMessage("Offer2Selected");
        StandIn.Run(0.2f);

        Assert.Equal("7500", popup.cashCurrency.text);
        Assert.Equal("12", popup.coinCurrency.text);
    }
}

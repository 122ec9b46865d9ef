// Store and weapons: weapon rows bought and equipped from the menu's store, the IAP pack offered
// when money falls short, level gates, upgrade backups, stat bars and the upgrade suggestion popup.
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Store tests build their own menu, IAP screen and weapon rows through Scene, act on a row by
/// SendMessage (as a button would) or by a direct call, then check PreferenceManager balances, the
/// row's visible buttons and the analytics events.
/// </summary>
public class StoreTests : GameTest
{
    /// <summary>
    /// Set by Scene and read by the assertions after it; the tests that never call Scene leave
    /// these three unset.
    /// </summary>
    MainMenu menu;
    NewStoreScript store;
    IAPScreenManager iap;

    /// <summary>
    /// Creates a GameObject with the given name, parents it under parent's transform and returns
    /// it, so each row's buttons and texts sit under the row's own object.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// The tween has two target positions, the origin and (0,50,0), and starts at the second; the
    /// tests read a local position of zero as slid in and (0,50,0) as slid out.
    /// </summary>
    static AnimateTweenUsingPositionArray Slider(string name)
    {
        var a = Make<AnimateTweenUsingPositionArray>(name);
        a.positionTarget = new[] { new Vector3(0, 0, 0), new Vector3(0, 50, 0) };
        a.transform.localPosition = new Vector3(0, 50, 0);
        return a;
    }

    // The menu as the store uses it (its own Start is the main menu's job), its IAP screen, and the
    // store's weapon rows.
    StoreItemSctipt[] Scene(params StoreItemSctipt.GAME_MODE[] modes)
    {
        var menuGo = new GameObject("Menu");
        menuGo.AddComponent<InAppHandler>();
        menu = menuGo.AddComponent<MainMenu>();
        menu.enabled = false;
        menu.coinCurrency = Make<TextMesh>("Coins");
        menu.cashCurrency = Make<TextMesh>("Cash");
        menu.IAPScreen = Slider("IAPScreen");
        iap = menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
        iap.MenuScript = menu;
        iap.CoinsPanel = Slider("CoinsPanel");
        iap.CashPanel = Slider("CashPanel");
        iap.CoinsButton = Slider("CoinsButton");
        iap.CashButton = Slider("CashButton");
        iap.backBtn = new GameObject("Back");
        Child(iap.backBtn, "Collider").AddComponent<BoxCollider>().enabled = false;
        // An empty price list, so the IAP screen holds no products.
        iap.inAppPrices = new IAPScreenManager.InappProduct[0];

        store = Make<NewStoreScript>("Store", Constants.T_STORE);
        store.MenuScript = menu;
        // One row per mode in the given order; itemNumber is the 1-based index (i + 1), so rows[0]
        // is item 1 in PreferenceManager's setitemBought/getitemBought and setItemEquipped calls.
        store.items = modes.Select((mode, i) =>
        {
            var row = Make<StoreItemSctipt>("Weapon" + (i + 1));
            row.itemNumber = i + 1;
            row.SelectedGameMode = mode;
            // Every row starts gated at level 1 and priced in cash; tests that need a gate or a
            // coin price overwrite these fields before the first frame.
            row.minimumLeveltoUnlocked = 1;
            row.store = store;
            row.menu = menu;
            row.isCash = true;
            row.Unlockmsg = Child(row.gameObject, "Msg").AddComponent<TextMesh>();
            row.itemCostText = Child(row.gameObject, "Cost").AddComponent<TextMesh>();
            row.HitPowerText = Child(row.gameObject, "Power").AddComponent<TextMesh>();
            row.unlockDialog = Child(row.gameObject, "UnlockDialog");
            row.EquipButton = Child(row.gameObject, "Equip");
            row.EquippedButton = Child(row.gameObject, "Equipped");
            row.UnlockButton = Child(row.gameObject, "Unlock");
            row.Lock = Child(row.gameObject, "Lock");
            row.cashIcon = Child(row.gameObject, "CashIcon");
            row.GoldIcon = Child(row.gameObject, "GoldIcon");
            return row;
        }).ToArray();
        return store.items;
    }

    /// <summary>
    /// Joins the labels of whatever is visible: "Equipped", "Equip", and "Locked" only when
    /// UnlockButton and Lock are both active; for example, an equipped row gives "Equipped", and a
    /// row showing none of them gives "".
    /// </summary>
    static string Shown(StoreItemSctipt row)
    {
        return (row.EquippedButton.activeSelf ? "Equipped" : "") + (row.EquipButton.activeSelf ? "Equip" : "") +
            (row.UnlockButton.activeSelf && row.Lock.activeSelf ? "Locked" : "");
    }

    /// <summary>
    /// True when GA_Wrapper has recorded any event in the "design" category with exactly this id.
    /// </summary>
    static bool Logged(string design) { return GA_Wrapper.Events.Any(e => e.Category == "design" && e.EventId == design); }

    [Fact]
    public void BuyingAWeaponWithCashChargesItThenEquipMarksItOverTheOthers()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE, StoreItemSctipt.GAME_MODE.ESCAPE);
        // Item 1 is owned and equipped, and 2000 cash covers item 2's price of 1500.
        PreferenceManager.setitemBought(1);
        PreferenceManager.setItemEquipped(1);
        PreferenceManager.setPlayerCash(2000);
        rows[1].itemCost = 1500;
        rows[1].HitPower = 4;
        // One frame lets each row lay itself out from the saved state before anything is read.
        StandIn.Frame();
        // Item 2 is neither bought nor equipped, so it shows as locked.
        Assert.Equal(new[] { "Equipped", "Locked" }, rows.Select(Shown));
        Assert.Equal("1500", rows[1].itemCostText.text);
        // The power text carries a leading plus, while the cost text is the bare number.
        Assert.Equal("+4", rows[1].HitPowerText.text);
        Assert.True(rows[1].cashIcon.activeSelf && !rows[1].GoldIcon.activeSelf);

        rows[1].SendMessage("buyItem");

        // 2000 - 1500 leaves 500, and the menu's cash text shows the new balance.
        Assert.Equal(500, PreferenceManager.getPlayerCash());
        Assert.True(PreferenceManager.getitemBought(2));
        Assert.Equal("500", menu.cashCurrency.text);
        // A bought but unequipped row offers Equip; item 1 keeps Equipped until another item is
        // equipped.
        Assert.Equal(new[] { "Equipped", "Equip" }, rows.Select(Shown));
        Assert.True(Logged("Store:Buy:Weapon2:Success"));

        rows[1].SendMessage("setEquipped");

        // Equipping item 2 moves the Equipped mark off item 1 and onto item 2.
        Assert.Equal(2, PreferenceManager.getItemEquipped());
        Assert.Equal(new[] { "Equip", "Equipped" }, rows.Select(Shown));
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void ABalanceEqualToTheCostIsEnoughAndLeavesZero()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE);
        // Pricing in coins instead of cash swaps the cash icon for the gold icon.
        rows[0].isCash = false;
        rows[0].itemCost = 5;
        StandIn.Frame();
        Assert.True(rows[0].GoldIcon.activeSelf && !rows[0].cashIcon.activeSelf);

        // The coin balance is never set here; the test expects it to equal the cost of 5, so the
        // purchase goes through and leaves 0.
        rows[0].buyItem();

        Assert.Equal(0, PreferenceManager.getPlayerCoins());
        Assert.True(PreferenceManager.getitemBought(1));
        Assert.Equal("0", menu.coinCurrency.text);
    }

    [Fact]
    public void EquippedIsShownEvenForAnItemNotRecordedAsBought()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE);
        // Only the equip record is set; the row still shows Equipped without a bought record.
        PreferenceManager.setItemEquipped(1);
        StandIn.Frame();
        Assert.Equal("Equipped", Shown(rows[0]));
    }

    [Fact]
    public void EachModeGatesBuyingByItsOwnLevelAndSlidesTheUnlockDialogIn()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE, StoreItemSctipt.GAME_MODE.RIOT, StoreItemSctipt.GAME_MODE.PlayerLevel);
        rows[0].minimumLeveltoUnlocked = 5;
        rows[1].minimumLeveltoUnlocked = 3;
        rows[2].minimumLeveltoUnlocked = 2;
        // The cash balance must read 100 both before and after the refused attempts.
        PreferenceManager.setPlayerCash(100);
        StandIn.Frame();

        // All three rows are below their gates (Escape 5, Riot 3, player level 2), so each buy is
        // refused, and 0.2 s lets the unlock dialogs slide in.
        foreach (var row in rows) row.SendMessage("buyItem");
        StandIn.Run(0.2f);

        Assert.Equal(100, PreferenceManager.getPlayerCash());
        // All three dialogs end at the same x, whatever the mode.
        Assert.Equal(new[] { 13f, 13f, 13f }, rows.Select(r => r.unlockDialog.transform.localPosition.x));
        Assert.Equal("                  Reach Level 5 \nat Escape Mode to Equip this item", rows[0].Unlockmsg.text);
        Assert.Equal("                  Reach Level 3 \nat Riot Mode to Equip this item", rows[1].Unlockmsg.text);
        // PlayerLevel mode has its own shorter message, naming the player level rather than a mode
        // level.
        Assert.Equal("Reach Player level 2 \nto Equip this item", rows[2].Unlockmsg.text);

        // Escape level 5 carries 560 XP, which is player level 2.
        PreferenceManager.setEscapeLevel(5);
        // Riot level 3 meets row 2's gate; row 3's player-level gate is met through the Escape XP
        // noted above.
        PreferenceManager.setRiotLevel(3);
        // Direct calls this time, and every gate is now met, so all three items are recorded as
        // bought.
        foreach (var row in rows) row.buyItem();

        Assert.All(rows, r => Assert.True(PreferenceManager.getitemBought(r.itemNumber)));
    }

    [Fact]
    public void ShortOfCashBuysTheSmallestCoveringPackWhenTheStorePays()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE, StoreItemSctipt.GAME_MODE.ESCAPE);
        // Makes the GoogleIAB purchase report success, so the pack is paid for.
        GoogleIAB.TestPaid = true;
        PreferenceManager.setPlayerCash(1000);
        // 6000 against a balance of 1000 leaves a shortfall of 5000.
        rows[0].itemCost = 6000;
        rows[1].isCash = false;
        // The second row is priced in coins at 35.
        rows[1].itemCost = 35;
        // Time is run before buying, and the store is given 0.2 s after each buy for the purchase
        // to complete.
        StandIn.Run(0.1f);

        rows[0].buyItem();
        StandIn.Run(0.2f);

        // 1000 + 3750 falls short, 1000 + 7500 covers it: the Cash2 pack (7500).
        Assert.Equal(8500, PreferenceManager.getPlayerCash());
        // A paid pack only adds cash; the weapon itself stays unbought until the next buy.
        Assert.False(PreferenceManager.getitemBought(1));
        // The event id joins the store's failure with the chosen pack and the outcome of its
        // purchase.
        Assert.True(Logged("MainMenuScreen:Store:Buy:Weapon1:Fail:BuyCash7500:Success"));
        rows[0].buyItem();
        // The second attempt is covered: 8500 - 6000 = 2500.
        Assert.Equal(2500, PreferenceManager.getPlayerCash());

        // Gold: 5 + 15 falls short of 35, 5 + 30 covers it.
        rows[1].buyItem();
        StandIn.Run(0.2f);
        // The coin pack of 30 lifts the balance to exactly 35, the item's cost; as with cash, this
        // call buys only the pack.
        Assert.Equal(35, PreferenceManager.getPlayerCoins());
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void AnUnpaidPackOpensTheIapScreenOnItsCashOffers()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE);
        PreferenceManager.setPlayerCash(1000);
        rows[0].itemCost = 6000;
        StandIn.Run(0.1f);

        // Straight after the attempt, the flow string names the chosen pack (7500 for a 5000
        // shortfall) with no outcome yet.
        rows[0].buyItem();
        Assert.Equal("MainMenuScreen:Store:Buy:Weapon1:Fail:BuyCash7500", Constants.IAPEventFlowString);
        // Without a paid purchase, two seconds later cash is unchanged, the IAP screen has slid in
        // on its cash panel with the coins panel left out, and the flow string has moved on to the
        // IAP screen's own entry.
        StandIn.Run(2f);

        Assert.Equal(1000, PreferenceManager.getPlayerCash());
        Assert.True(menu.isIAPView);
        Assert.Equal(Vector3.zero, menu.IAPScreen.transform.localPosition);
        Assert.Equal(Vector3.zero, iap.CashPanel.transform.localPosition);
        Assert.Equal(new Vector3(0, 50, 0), iap.CoinsPanel.transform.localPosition);
        Assert.Equal("IAPScreen:AddCash", Constants.IAPEventFlowString);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void BeyondTheLargestPackNoPurchaseStarts()
    {
        var rows = Scene(StoreItemSctipt.GAME_MODE.ESCAPE);
        PreferenceManager.setPlayerCash(1000);
        // A shortfall of 225001, which the test name places beyond the largest pack.
        rows[0].itemCost = 1000 + 225001;
        StandIn.Run(0.1f);

        rows[0].buyItem();
        StandIn.Run(2f);

        // The flow string stops at Fail, with no pack named.
        Assert.Equal("MainMenuScreen:Store:Buy:Weapon1:Fail", Constants.IAPEventFlowString);
        // No purchase failure is logged by InAppHandler, so no purchase was started, and the IAP
        // view stays closed.
        Assert.DoesNotContain(Debug.Entries, e => e.message.StartsWith("InAppHandler: purchaseFailedEvent"));
        Assert.False(menu.isIAPView);
    }

    [Fact]
    public void UpgradeBackupIsTakenOnceAndResetRestoresIt()
    {
        // These three values are what the backup must capture and Reset must bring back.
        PreferenceManager.setAirGunDamage(2, 20f);
        PreferenceManager.setAirGunDamageLevel(2, 3);
        PreferenceManager.setAirGunZoom(0, 1.5f);

        // The first LoadBackup takes the backup and marks an upgrade as pending.
        ItemUpgradeManager.LoadBackup();
        Assert.True(ItemUpgradeManager.getIsUpgradePending());
        PreferenceManager.setAirGunDamage(2, 30f);
        PreferenceManager.setAirGunDamageLevel(2, 5);
        PreferenceManager.setAirGunZoom(0, 1.0f);
        // Read as cash then gold: cash 300 + 200 = 500, gold 2 + 1 = 3, which the asserts below
        // check.
        ItemUpgradeManager.itemUpgraded(300, 2);
        ItemUpgradeManager.itemUpgraded(200, 1);
        ItemUpgradeManager.LoadBackup();   // pending: neither a new backup nor cleared deltas
        Assert.Equal(500, ItemUpgradeManager.getCashDelta());
        Assert.Equal(3, ItemUpgradeManager.getGoldDelta());

        // Reset writes the backed-up values back over the later changes, clears pending and zeroes
        // the deltas.
        ItemUpgradeManager.Reset();

        Assert.Equal(20f, PreferenceManager.getAirGunDamage(2));
        Assert.Equal(3, PreferenceManager.getAirGunDamageLevel(2));
        Assert.Equal(1.5f, PreferenceManager.getAirGunZoom(0));
        Assert.False(ItemUpgradeManager.getIsUpgradePending());
        Assert.Equal(0, ItemUpgradeManager.getCashDelta());
    }

    [Fact]
    public void StatBarsScaleFromTheValueTextWithinTheSelectedGunsRange()
    {
        // Gun 0 is selected, so every bar reads its range from index 0 of the STATCONSTANTS
        // tables.
        PreferenceManager.setSelectedGun(0);
        // A bar for one attribute with its value text, plus an empty object as the next-upgrade
        // bar, which updateFillerScales(int) scales.
        TankUpgradesFillerBar Bar(STATCONSTANTS.TANK_UPGRADES attribute, string text)
        {
            var bar = Make<TankUpgradesFillerBar>(attribute.ToString());
            bar.attribute = attribute;
            bar.valueText = Make<TextMesh>();
            bar.valueText.text = text;
            bar.UpgradeNextValueBar = new GameObject("Next");
            return bar;
        }
        float min = STATCONSTANTS.GunMinDamage[0], max = STATCONSTANTS.GunMaxDamage[0];
        // Damage text sits at mid-range with a "+1" suffix; the expected scale of 0.5 shows that
        // only the leading number is used.
        var damage = Bar(STATCONSTANTS.TANK_UPGRADES.TURRET, ((min + max) / 2) + "+1");
        float bmin = STATCONSTANTS.GunMinBarrel[0], bmax = STATCONSTANTS.GunMaxBarrel[0];
        // Zoom text sits a quarter of the way from its minimum to its maximum.
        var zoom = Bar(STATCONSTANTS.TANK_UPGRADES.BARREL, (bmin + (bmax - bmin) / 4).ToString());
        var panel = Make<StatsPanel>();
        panel.attributeStatsFiller = new[] { damage, zoom };
        // One frame lets each bar take its min and max for the selected gun from STATCONSTANTS.
        StandIn.Frame();
        Assert.Equal(min, damage.min);
        Assert.Equal(bmax, zoom.max);

        // Scale is the value's fraction of its range: damage at mid-range gives 0.5, and zoom at a
        // quarter gives 1 - 0.25 = 0.75.
        panel.updateFillerScales();
        Assert.Equal(0.5f, damage.transform.localScale.x, 3);
        Assert.Equal(0.75f, zoom.transform.localScale.x, 3);   // zoom is inverse

        // For a chosen gun the next-upgrade bar shows one ninth of the range more (zoom: less).
        panel.updateFillerScales(0);
        // Damage is whole points, so its step is the range / 9 rounded down.
        Assert.Equal(0.5f + (int)(max - min) / 9 / (max - min), damage.UpgradeNextValueBar.transform.localScale.x, 3);
        // Zoom's next value is a ninth of its range lower, so its fraction drops to 0.25 - 0.111 =
        // 0.139, and inverted that is about 0.861.
        Assert.Equal(1f - (0.25f - 1f / 9), zoom.UpgradeNextValueBar.transform.localScale.x, 3);
    }

    [Fact]
    public void UpgradeSuggestionShowsItsMessageAndAnswersTheCallback()
    {
        // The popup rides on a slider, so it starts out at (0,50,0) and slides to zero when shown.
        var popup = Slider("Suggestion").gameObject.AddComponent<UpgradeSuggestionPopupHandler>();
        popup.message = Make<TextMesh>();
        bool? answer = null;

        // With index 1 and the more-cash flag set, the message suggests an armor upgrade; after a
        // second the popup is fully in.
        popup.Show(1, true, ok => answer = ok);
        StandIn.Run(1f);
        Assert.StartsWith("You have more than enough cash to upgrade your\narmor", popup.message.text);
        Assert.Equal(Vector3.zero, popup.transform.localPosition);

        // No answers false to the callback and slides the popup back out.
        popup.SendMessage("OnNoPressed");
        StandIn.Run(1f);
        Assert.False(answer);
        Assert.Equal(new Vector3(0, 50, 0), popup.transform.localPosition);

        popup.Show(0, false, ok => answer = ok);
        // OK answers true at once, with no frame run; index 0 without the flag gives the damage
        // suggestion.
        popup.SendMessage("OnOKPressed");
        Assert.True(answer);
        Assert.StartsWith("Commander may I suggest a damage upgrade", popup.message.text);
    }

    [Fact]
    public void CheckPointShowsOnlyTheSelectedGun()
    {
        var guns = Enumerable.Range(1, 5).Select(i => new GameObject("Gun" + i)).ToArray();
        var go = new GameObject("CheckPoint");
        // The holder is inactive when the component is added, so the gun is chosen when it is
        // activated.
        go.SetActive(false);
        var cp = go.AddComponent<CheckPointGuns>();
        cp.Gun1 = guns[0]; cp.Gun2 = guns[1]; cp.Gun3 = guns[2]; cp.Gun4 = guns[3]; cp.Gun5 = guns[4];

        go.SetActive(true);   // the default gun is the air pistol, gun 1
        Assert.Equal(new[] { true, false, false, false, false }, guns.Select(g => g.activeSelf));

        // Toggled off and on again so that the new selection is read on enable.
        go.SetActive(false);
        PreferenceManager.setSelectedGun(4);
        go.SetActive(true);
        // Selected gun 4 shows Gun4 (guns[3]) and hides the other four.
        Assert.Equal(new[] { false, false, false, true, false }, guns.Select(g => g.activeSelf));
    }

    [Fact]
    public void WeaponInfoLookupNeedsTheCacheAndTakesTheFirstMatch()
    {
        // With no cached list, the lookup returns null.
        Assert.Null(Constants.GetWeaponInfo(3));
        var first = new WeaponInfo { id = 3, name = "Metal Bat" };
        Constants.CachedServerData_Weapons = new System.Collections.Generic.List<WeaponInfo> { new WeaponInfo { id = 1 }, first, new WeaponInfo { id = 3 } };
        // Two entries have id 3; the lookup returns the earlier one, and an id that is absent
        // gives null.
        Assert.Same(first, Constants.GetWeaponInfo(3));
        Assert.Null(Constants.GetWeaponInfo(9));
    }
}

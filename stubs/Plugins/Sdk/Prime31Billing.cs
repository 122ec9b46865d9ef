// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager events,
// GooglePurchase, GoogleSkuInfo, Utils). There is no store here, so it answers unpaid: billing is
// supported, an inventory query succeeds with no purchases and no SKU details, and a purchase ends
// in purchaseFailedEvent. Only tests may switch it to paid (GoogleIAB.TestPaid, TestSkuDetails):
// then a purchase succeeds with a signed receipt (HMAC that the game-server stand-in checks), is
// owned until consumed, and consuming it succeeds. Every answer comes on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string orderId;
        public string productId;
        public long purchaseTime;
        public string purchaseToken;
        public string originalJson;
        public string signature;

        public override string ToString()
        {
            return "<GooglePurchase> orderId: " + orderId + ", productId: " + productId + ", purchaseTime: " + purchaseTime + ", purchaseToken: " + purchaseToken;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;

        public override string ToString()
        {
            return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void BillingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
        internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
        internal static void QueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
        internal static void PurchaseAwaitingVerification(string purchaseData, string signature) { purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature); }
        internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
        internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    }

    public static class GoogleIAB
    {
        // For tests only: the store account pays, and these are the SKU details the store knows.
        public static bool TestPaid;
        public static List<GoogleSkuInfo> TestSkuDetails = new List<GoogleSkuInfo>();
        // A stand-in reset returns the store to unpaid (the bound license key stays, as the game's own flag does).
        static GoogleIAB() { StandIn.ResetHooks += () => { TestPaid = false; TestSkuDetails.Clear(); }; }

        // Play billing response codes used in the answers.
        const int UserCanceled = 1, BillingUnavailable = 3, ItemAlreadyOwned = 7, ItemNotOwned = 8;
        static string licenseKey;

        public static void init(string publicKey)
        {
            licenseKey = publicKey;
            SdkHost.Later(() =>
            {
                // Only a null or empty key makes billing unsupported here. With Google Play,
                // support depends on the device and its Play Store, which this stub never
                // consults.
                if (string.IsNullOrEmpty(publicKey)) GoogleIABManager.BillingNotSupported("Billing needs the app's license key");
                else GoogleIABManager.BillingSupported();
            });
        }

        public static void queryInventory(string[] skus)
        {
            if (licenseKey == null) { SdkHost.Later(() => GoogleIABManager.QueryInventoryFailed("Billing is not initialized")); return; }
            var purchases = new List<GooglePurchase>();
            var details = new List<GoogleSkuInfo>();
            if (TestPaid)
            {
                purchases.AddRange(Account.owned.Where(p => skus.Contains(p.productId)));
                details.AddRange(TestSkuDetails.Where(s => skus.Contains(s.productId)));
            }
            SdkHost.Later(() => GoogleIABManager.QueryInventorySucceeded(purchases, details));
        }

        public static void purchaseProduct(string sku)
        {
            if (licenseKey == null)
            {
                SdkHost.Later(() => GoogleIABManager.PurchaseFailed("Billing is not initialized (response: 3:Billing Unavailable)", BillingUnavailable));
                return;
            }
            if (!TestPaid)
            {
                SdkHost.Later(() => GoogleIABManager.PurchaseFailed("Purchase of " + sku + " was not paid (response: 1:User Canceled)", UserCanceled));
                return;
            }
            GooglePlayAccount account = Account;
            if (account.owned.Any(p => p.productId == sku))
            {
                SdkHost.Later(() => GoogleIABManager.PurchaseFailed("Unable to buy item (response: 7:Item Already Owned)", ItemAlreadyOwned));
                return;
            }
            var purchase = new GooglePurchase
            {
                orderId = "GPA.STANDIN-" + (++account.orders).ToString("D4"),
                productId = sku,
                purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                purchaseToken = Guid.NewGuid().ToString("N"),
            };
            purchase.originalJson = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "orderId", purchase.orderId }, { "productId", sku }, { "purchaseTime", purchase.purchaseTime },
                { "purchaseState", 0 }, { "purchaseToken", purchase.purchaseToken },
            });
            // This stub signs with HMAC-SHA256 under a fixed built-in key and never uses the key
            // given to init. Google Play instead signs purchase data with RSA, so a receipt
            // verifies against the app's public license key.
            purchase.signature = PlayStoreSignature.Sign(purchase.originalJson);
            account.owned.Add(purchase);
            SdkHost.Later(() =>
            {
                GoogleIABManager.PurchaseAwaitingVerification(purchase.originalJson, purchase.signature);
                GoogleIABManager.PurchaseSucceeded(purchase);
            });
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = licenseKey == null ? null : Account.owned.FirstOrDefault(p => p.productId == sku);
            if (purchase == null)
            {
                SdkHost.Later(() => GoogleIABManager.ConsumeFailed("Unable to consume " + sku + " (response: 8:Item not owned)"));
                return;
            }
            Account.owned.Remove(purchase);
            SdkHost.Later(() => GoogleIABManager.ConsumeSucceeded(purchase));
        }

        static GooglePlayAccount Account { get { return SdkHost.Get<GooglePlayAccount>(); } }
    }

    // The store side of the player's account: purchases owned and not yet consumed.
    internal sealed class GooglePlayAccount : MonoBehaviour
    {
        internal readonly List<GooglePurchase> owned = new List<GooglePurchase>();
        internal int orders;
    }

    // The store's receipt signature, which the game-server stand-in checks.
    internal static class PlayStoreSignature
    {
        static readonly byte[] key = Encoding.UTF8.GetBytes("stand-in Play store signing key");

        internal static string Sign(string data)
        {
            using (var hmac = new HMACSHA256(key))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
        }

        internal static bool Verify(string data, string signature)
        {
            if (data == null || signature == null) return false;
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(Sign(data)), Encoding.UTF8.GetBytes(signature));
        }
    }

    public static class Utils
    {
        // Logs an object readably: the items of a list one per line, anything else as its text.
        public static void logObject(object obj)
        {
            if (obj is IEnumerable items && !(obj is string))
            {
                var sb = new StringBuilder("[");
                foreach (object item in items) sb.Append("\n  ").Append(item);
                Debug.Log(sb.Append(sb.Length > 1 ? "\n]" : "]").ToString());
            }
            else Debug.Log(obj == null ? "null" : obj.ToString());
        }
    }
}

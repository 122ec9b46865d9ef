/*
 * Static helpers that forward business events to GA_Wrapper. NewEventGooglePlay adds the receipt
 * and signature and fixes the store name to google_play, while NewEvent sends neither.
 */
namespace GameAnalyticsSDK.Events {
    public static class GA_Business {
        public static void NewEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
            GameAnalyticsSDK.Wrapper.GA_Wrapper.AddBusinessEventWithReceipt(currency, amount, itemType, itemId, cartType, receipt, "google_play", signature);
        }
        public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType) {
            GameAnalyticsSDK.Wrapper.GA_Wrapper.AddBusinessEvent(currency, amount, itemType, itemId, cartType);
        }
    }
}

/*
 * Passes a resource flow event straight to GA_Wrapper.AddResourceEvent.
 */
namespace GameAnalyticsSDK.Events {
    public static class GA_Resource {
        public static void NewEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
            GameAnalyticsSDK.Wrapper.GA_Wrapper.AddResourceEvent(flowType, currency, amount, itemType, itemId);
        }
    }
}

/*
 * Sends design events through GA_Wrapper. Both NewEvent overloads pass through CreateNewEvent,
 * where the nullable value picks between the valued call and the name-only call. As a result,
 * NewEvent(name) never sends a value.
 */
namespace GameAnalyticsSDK.Events {
    public static class GA_Design {
        public static void NewEvent(string eventName, float eventValue) {
            CreateNewEvent(eventName, eventValue);
        }
        public static void NewEvent(string eventName) {
            CreateNewEvent(eventName, null);
        }
        private static void CreateNewEvent(string eventName, float? eventValue) {
            if (eventValue.HasValue) {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent(eventName, eventValue.Value);
            } else {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddDesignEvent(eventName);
            }
        }
    }
}

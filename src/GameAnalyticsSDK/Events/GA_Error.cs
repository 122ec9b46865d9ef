/*
 * Forwards an error event to GA_Wrapper.AddErrorEvent through a private helper, passing severity
 * and message unchanged.
 */
namespace GameAnalyticsSDK.Events {
    public static class GA_Error {
        public static void NewEvent(GAErrorSeverity severity, string message) {
            CreateNewEvent(severity, message);
        }
        private static void CreateNewEvent(GAErrorSeverity severity, string message) {
            GameAnalyticsSDK.Wrapper.GA_Wrapper.AddErrorEvent(severity, message);
        }
    }
}

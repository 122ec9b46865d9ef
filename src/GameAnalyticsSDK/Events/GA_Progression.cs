/*
 * Builds progression events from one to three progression strings and an optional score, then
 * forwards them to GA_Wrapper. Each of the six NewEvent overloads fills the tiers it does not take
 * with null. Each also passes the score as a nullable int, and CreateEvent uses that to choose
 * between the wrapper call with a score and the one without.
 */
namespace GameAnalyticsSDK.Events {
    public static class GA_Progression {
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01) {
            CreateEvent(progressionStatus, progression01, null, null, null);
        }
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) {
            CreateEvent(progressionStatus, progression01, progression02, null, null);
        }
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03) {
            CreateEvent(progressionStatus, progression01, progression02, progression03, null);
        }
        /// <summary>
        /// The score follows progression01, so tiers 02 and 03 are sent as null; e.g.
        /// NewEvent(status, "w1", 50) sends (status, "w1", null, null, 50).
        /// </summary>
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, int score) {
            CreateEvent(progressionStatus, progression01, null, null, score);
        }
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) {
            CreateEvent(progressionStatus, progression01, progression02, null, score);
        }
        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score) {
            CreateEvent(progressionStatus, progression01, progression02, progression03, score);
        }
        private static void CreateEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int? score) {
            // A score of 0 still has a value and goes through AddProgressionEventWithScore; only
            // the overloads without a score reach the plain call.
            if (score.HasValue) {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, progression02, progression03, score.Value);
            } else {
                GameAnalyticsSDK.Wrapper.GA_Wrapper.AddProgressionEvent(progressionStatus, progression01, progression02, progression03);
            }
        }
    }
}

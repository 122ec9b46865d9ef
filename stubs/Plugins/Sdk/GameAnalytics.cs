// Stand-in for the GameAnalytics SDK's native wrapper (GameAnalyticsSDK.Wrapper.GA_Wrapper) and the
// SDK's enums. Nothing is sent: GA_Wrapper records each event it is handed, so a test can read them.
using System.Collections.Generic;
using System.Linq;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }
    public enum GAErrorSeverity { Debug, Info, Warning, Error, Critical }
    // Source: the resource is gained; Sink: it is spent.
    public enum GAResourceFlowType { Source, Sink }
}

namespace GameAnalyticsSDK.Wrapper
{
    public sealed class GAEvent
    {
        public string Category;                  // business, design, error, progression, resource
        public string EventId;                   // the event's parts joined with ':' (missing parts left out)
        public double? Value;                    // amount, design value or score, when one is given
        public Dictionary<string, string> Fields = new Dictionary<string, string>();

        public override string ToString() { return Category + " " + EventId + (Value.HasValue ? " = " + Value.Value : ""); }
    }

    public static class GA_Wrapper
    {
        public static readonly List<GAEvent> Events = new List<GAEvent>();
        static GA_Wrapper() { UnityEngine.StandIn.ResetHooks += () => Events.Clear(); }

        static GAEvent Add(string category, double? value, params string[] parts)
        {
            var e = new GAEvent { Category = category, EventId = string.Join(":", parts.Where(p => !string.IsNullOrEmpty(p))), Value = value };
            // Every event is stored whatever its parts or value. The real SDK validates events and
            // drops those that fail; for example, a resource event's currency must be one
            // configured beforehand.
            Events.Add(e);
            UnityEngine.Debug.Log("GameAnalytics: " + e);
            return e;
        }

        public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            var e = Add("business", amount, itemType, itemId);
            e.Fields["currency"] = currency;
            e.Fields["cartType"] = cartType;
        }

        public static void AddBusinessEventWithReceipt(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string store, string signature)
        {
            var e = Add("business", amount, itemType, itemId);
            e.Fields["currency"] = currency;
            e.Fields["cartType"] = cartType;
            e.Fields["receipt"] = receipt;
            e.Fields["store"] = store;
            e.Fields["signature"] = signature;
        }

        public static void AddDesignEvent(string eventName) { Add("design", null, eventName); }

        public static void AddDesignEvent(string eventName, float eventValue) { Add("design", eventValue, eventName); }

        public static void AddErrorEvent(GAErrorSeverity severity, string message)
        {
            Add("error", null, severity.ToString()).Fields["message"] = message;
        }

        public static void AddProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            Add("progression", null, progressionStatus.ToString(), progression01, progression02, progression03);
        }

        public static void AddProgressionEventWithScore(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Add("progression", score, progressionStatus.ToString(), progression01, progression02, progression03);
        }

        public static void AddResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Add("resource", amount, flowType.ToString(), currency, itemType, itemId);
        }
    }
}

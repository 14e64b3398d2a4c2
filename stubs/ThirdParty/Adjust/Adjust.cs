// Adjust SDK stand-in: logs the tracked events, sends nothing.
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public string eventToken, transactionId, currency;
        public double? revenue;
        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }
        public void setTransactionId(string transactionId) { this.transactionId = transactionId; }
        public void setRevenue(double amount, string currency) { revenue = amount; this.currency = currency; }
    }

    public class Adjust
    {
        /// <summary>
        /// Any event is logged, unlike the Adjust SDK, which drops one with a malformed token.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Debug.Log("[Adjust] event " + adjustEvent.eventToken + (adjustEvent.revenue == null ? "" : " revenue " + adjustEvent.revenue + " " + adjustEvent.currency) + (adjustEvent.transactionId == null ? "" : " transaction " + adjustEvent.transactionId));
        }
    }
}

/*
 * Sends each payment funnel step as a "payment_funnel" tracking event whose fields hold the flow,
 * step, transaction id and message; its other lifecycle hooks keep the empty AbstractService
 * defaults.
 */
using System.Collections.Generic;
using Wooga.Tracking;

namespace JellyPhysics.Analytics.SBS
{
    /// <summary>
    /// Sends the game's tracking events to the backend.
    /// </summary>
    public class TrackingService : AbstractService, ITrackingService
    {
        public void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData flowTrackingData, string step, string transactionId, string message)
        {
            Tracking.Track("payment_funnel", new Dictionary<string, object>
            {
                { "flow", flowTrackingData },
                { "step", step },
                { "transaction_id", transactionId },
                { "message", message }
            });
        }
    }
}

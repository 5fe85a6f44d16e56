/*
 * Tracking of payment funnel steps, which TrackingService sends as events.
 */
namespace JellyPhysics
{
    public interface ITrackingService
    {
        void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData flowTrackingData, string step, string transactionId, string message);
    }
}

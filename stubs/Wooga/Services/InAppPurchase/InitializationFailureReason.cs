// Stand-in for the in-app purchase SDK's reasons the store did not start.
namespace Wooga.Services.InAppPurchase
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }
}

// Stand-in for the in-app purchase SDK's reasons a purchase failed.
namespace Wooga.Services.InAppPurchase
{
    public enum PurchaseFailureReason
    {
        Unknown,
        PurchasingUnavailable,
        ExistingPurchasePending,
        UserCancelled,
        PaymentDeclined,
        ProductUnavailable
    }
}

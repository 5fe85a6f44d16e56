// Stand-in for the in-app purchase SDK's answer to a purchase: done, or left pending.
namespace Wooga.Services.InAppPurchase
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}

// Stand-in for the in-app purchase SDK's failed purchase.
namespace Wooga.Services.InAppPurchase
{
    public class PurchaseFailedEventArgs
    {
        public readonly PurchaseFailureReason reason;
        public readonly string message;
        public readonly Product purchasedProduct;

        public PurchaseFailedEventArgs(PurchaseFailureReason reason, string message, Product purchasedProduct)
        {
            this.reason = reason;
            this.message = message;
            this.purchasedProduct = purchasedProduct;
        }
    }
}

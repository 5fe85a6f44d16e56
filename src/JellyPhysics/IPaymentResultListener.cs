using System.Collections.Generic;
using Wooga.Services.InAppPurchase;

namespace JellyPhysics
{
    /// <summary>
    /// What the caller that buys a product is told of the purchase.
    /// </summary>
    public interface IPaymentResultListener
    {
        void OnPaymentSucceeded(List<Resource> grantedResources);

        void OnPaymentFailed(PurchaseFailureReason reason);

        void OnPaymentDeferred();
    }
}

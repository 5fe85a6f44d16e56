using System.Collections.Generic;
using Wooga.Services.InAppPurchase;

namespace JellyPhysics.API
{
    /// <summary>
    /// What the player gets for a purchase: the resources the payment config gives its product.
    /// </summary>
    public static class Offers
    {
        /// <summary>
        /// Grants the product's resources to the player and tells the listener; false when the
        /// product has none.
        /// </summary>
        public static bool ApplyTransactionToUserState(Transaction transaction, BuyHardCurrencyFlowTrackingData flowTrackingData, IPaymentResultListener listener)
        {
            List<Resource> resources = ServiceLocator.Get<IPaymentService>().ResourcesForProductIdentifier(transaction.productId);
            if (resources == null)
            {
                JPDebug.LogError("Offers", string.Format("No resources for {0} bought from {1}", transaction.productId, flowTrackingData));
                return false;
            }
            ServiceLocator.Get<IPlayerStateService>().AddResources(resources);
            if (listener != null)
            {
                listener.OnPaymentSucceeded(resources);
            }
            return true;
        }

        public static Dictionary<string, object> AddTrackingParametersToTransactionTrackingData(Transaction transaction, Dictionary<string, object> transactionTrackingData)
        {
            transactionTrackingData["product_id"] = transaction.productId;
            foreach (Resource resource in ServiceLocator.Get<IPaymentService>().ResourcesForProductIdentifier(transaction.productId))
            {
                transactionTrackingData[resource.Type.ToString()] = resource.Amount;
            }
            return transactionTrackingData;
        }
    }
}

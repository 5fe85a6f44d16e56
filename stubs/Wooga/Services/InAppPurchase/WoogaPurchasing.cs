// Stand-in for the in-app purchase SDK's start. Only the stub store runs here; a device store
// (Google Play, Apple) is not on this machine and fails to start as unavailable.
using System.Collections.Generic;
using Wooga.Services.InAppPurchase.Configuration;

namespace Wooga.Services.InAppPurchase
{
    public static class WoogaPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.StubProducts == null)
            {
                WoogaPurchasingLoggingUtil.Log(string.Format("no device store on this machine (Google Play key: {0})", builder.GooglePlayPublicKey));
                listener.OnInitializedFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            List<Product> products = builder.StubProducts.FindAll(product => builder.ProductIds.Contains(product.productId));
            WoogaPurchasingLoggingUtil.Log("stub store started with " + string.Join(", ", products.ConvertAll(product => product.productId + " " + product.priceText)));
            listener.OnInitialized(new StubStoreController(listener, products));
        }
    }
}

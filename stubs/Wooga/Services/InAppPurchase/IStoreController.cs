// Stand-in for the in-app purchase SDK's store, once started.
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase
{
    public interface IStoreController
    {
        List<Product> Products { get; }

        void InitiatePurchase(string productId);

        void ConfirmPendingPurchase(Transaction transaction);
    }
}

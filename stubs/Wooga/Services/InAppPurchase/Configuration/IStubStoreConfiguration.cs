// Stand-in for the in-app purchase SDK's stub store settings: the products it sells.
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase.Configuration
{
    public interface IStubStoreConfiguration
    {
        void SetProducts(List<Product> products);
    }
}

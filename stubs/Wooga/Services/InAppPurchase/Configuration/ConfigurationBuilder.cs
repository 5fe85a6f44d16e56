// Stand-in for the in-app purchase SDK's store configuration: the products, and the store each
// Configure<T>() sets up.
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase.Configuration
{
    public class ConfigurationBuilder : IStubStoreConfiguration, IGooglePlayConfiguration, IAppleStoreConfiguration
    {
        public readonly List<string> ProductIds = new List<string>();
        public List<Product> StubProducts;
        public string GooglePlayPublicKey;

        public ConfigurationBuilder AddConsumableProducts(string[] productIds)
        {
            ProductIds.AddRange(productIds);
            return this;
        }

        public T Configure<T>()
        {
            return (T)(object)this;
        }

        public void SetProducts(List<Product> products)
        {
            StubProducts = products;
        }

        public void SetPublicKey(string publicKey)
        {
            GooglePlayPublicKey = publicKey;
        }
    }
}

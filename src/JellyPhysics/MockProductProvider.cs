using System.Collections.Generic;
using Wooga.Foundation.Json;
using Wooga.Services.InAppPurchase;

namespace JellyPhysics
{
    public static class MockProductProvider
    {
        /// <summary>
        /// The products that the editor's stub store sells.
        /// </summary>
        public static List<Product> GetMockProducts()
        {
            return (List<Product>)JsonWrapper.LoadJSON(ResourceLocator.CONFIGS_PATH + "MockProducts", typeof(List<Product>));
        }
    }
}

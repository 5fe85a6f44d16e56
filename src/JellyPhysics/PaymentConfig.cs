using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// The store's products by id, each with the resources it grants.
    /// </summary>
    public class PaymentConfig
    {
        public Dictionary<string, List<Resource>> ResourcesByProductIdentifier = new Dictionary<string, List<Resource>>();
    }
}

/*
 * Maps a store product id to the resources it grants; Offers treats null as none.
 */
using System.Collections.Generic;

namespace JellyPhysics
{
    public interface IPaymentService
    {
        List<Resource> ResourcesForProductIdentifier(string productIdentifier);
    }
}

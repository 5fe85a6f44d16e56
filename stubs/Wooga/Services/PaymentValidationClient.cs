// Stand-in for the backend's payment validation, which is not on this machine: it accepts a receipt
// that the stub store made, and logs which tracking data came with it.
using System.Collections.Generic;
using UnityEngine;
using Wooga.Services.InAppPurchase;

namespace Wooga.Services
{
    public class PaymentValidationClient
    {
        public bool Validate(Transaction transaction, Dictionary<string, object> trackingData)
        {
            Debug.Log(string.Format("PaymentValidation: {0} tracked with {1}", transaction.transactionId, string.Join(", ", trackingData.Keys)));
            return StubStoreController.MadeReceipt(transaction.receipt);
        }
    }
}

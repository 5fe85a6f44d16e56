// Stand-in for the store: billing is not on this machine, so the stub store declines every purchase
// as unpaid, unless a test's own call sets Pay. It then makes a transaction with a receipt.
using System;
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase
{
    public class StubStoreController : IStoreController
    {
        /// <summary>
        /// Set by a test alone: the store then takes payment.
        /// </summary>
        public static bool Pay;

        private static readonly HashSet<string> _receipts = new HashSet<string>();

        private readonly IStoreListener _listener;

        public StubStoreController(IStoreListener listener, List<Product> products)
        {
            _listener = listener;
            Products = products;
        }

        public List<Product> Products { get; private set; }

        /// <summary>
        /// True for a receipt this store made.
        /// </summary>
        public static bool MadeReceipt(string receipt)
        {
            return _receipts.Contains(receipt);
        }

        public void InitiatePurchase(string productId)
        {
            Product product = Products.Find(candidate => candidate.productId == productId);
            if (product == null)
            {
                _listener.OnPurchaseFailed(new PurchaseFailedEventArgs(PurchaseFailureReason.ProductUnavailable, "unknown product", null));
            }
            else if (!Pay)
            {
                _listener.OnPurchaseFailed(new PurchaseFailedEventArgs(PurchaseFailureReason.PaymentDeclined, "not paid", product));
            }
            else
            {
                string transactionId = Guid.NewGuid().ToString("N");
                var transaction = new Transaction(transactionId, productId, "stub-receipt-" + transactionId);
                _receipts.Add(transaction.receipt);
                _listener.ProcessPurchase(new PurchaseEventArgs(transaction));
            }
        }

        public void ConfirmPendingPurchase(Transaction transaction)
        {
            WoogaPurchasingLoggingUtil.Log("confirmed " + transaction.productId + " " + transaction.transactionId);
        }
    }
}

// Stand-in for the in-app purchase SDK's transaction: a paid purchase with the store's receipt.
namespace Wooga.Services.InAppPurchase
{
    public class Transaction
    {
        public readonly string transactionId;
        public readonly string productId;
        public readonly string receipt;

        public Transaction(string transactionId, string productId, string receipt)
        {
            this.transactionId = transactionId;
            this.productId = productId;
            this.receipt = receipt;
        }
    }
}

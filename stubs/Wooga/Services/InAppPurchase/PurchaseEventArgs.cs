// Stand-in for the in-app purchase SDK's purchase to process.
namespace Wooga.Services.InAppPurchase
{
    public class PurchaseEventArgs
    {
        public readonly Transaction transaction;

        public PurchaseEventArgs(Transaction transaction)
        {
            this.transaction = transaction;
        }
    }
}

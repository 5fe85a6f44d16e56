// Stand-in for the in-app purchase SDK's states of a transaction that is validated.
namespace Wooga.Services.InAppPurchase
{
    public enum TransactionState
    {
        Validated,
        Rejected,
        Confirmed
    }
}

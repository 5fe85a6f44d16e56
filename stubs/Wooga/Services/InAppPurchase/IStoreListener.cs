// Stand-in for the in-app purchase SDK's listener: what the store tells the game.
namespace Wooga.Services.InAppPurchase
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);

        void OnInitializedFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(PurchaseFailedEventArgs e);

        void OnPurchaseDeferred(string productId);
    }
}

// Stand-in for the in-app purchase SDK's Google Play settings.
namespace Wooga.Services.InAppPurchase.Configuration
{
    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string publicKey);
    }
}

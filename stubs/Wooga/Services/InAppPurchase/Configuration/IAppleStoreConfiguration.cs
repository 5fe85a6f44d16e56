// Stand-in for the in-app purchase SDK's Apple store settings.
namespace Wooga.Services.InAppPurchase.Configuration
{
    public interface IAppleStoreConfiguration
    {
    }
}

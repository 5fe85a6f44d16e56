// Stand-in for the in-app purchase SDK's store product.
namespace Wooga.Services.InAppPurchase
{
    public class Product
    {
        public string productId;
        public string priceText;
        public float priceAmount;
        public string currencyCode;
    }
}

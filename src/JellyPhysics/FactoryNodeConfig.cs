/*
 * A factory node's config, holding only midCurrencyIcon.
 */
namespace JellyPhysics
{
    public class FactoryNodeConfig
    {
        public string midCurrencyIcon;
    }
}

namespace JellyPhysics
{
    /// <summary>
    /// The soft currency, which has its own icon apart from the other resources.
    /// </summary>
    public static class SoftCurrency
    {
        public static bool IsSoftCurrency(ResourceType type)
        {
            return type == ResourceType.SoftCurrency;
        }

        public static string SpriteNameForType(ResourceType type)
        {
            return "ic_soft_currency";
        }
    }
}

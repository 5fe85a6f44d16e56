/*
 * Kinds of resource; values count from 0 in order, so reordering shifts them.
 */
namespace JellyPhysics
{
    public enum ResourceType
    {
        HardCurrency,
        MidCurrency,
        SoftCurrency,
        Lives,
        UnlimitedLives,
        MeteorBoost,
        GrowBoost,
        SwapBoost
    }
}

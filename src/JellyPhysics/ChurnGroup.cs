/*
 * Churn groups in rising order, from VeryLow to High.
 */
namespace JellyPhysics
{
    public enum ChurnGroup
    {
        VeryLow,
        Low,
        Normal,
        High
    }
}

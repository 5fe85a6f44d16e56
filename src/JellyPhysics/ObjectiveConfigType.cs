/*
 * The objective types that an ObjectiveConfig's Type field can hold.
 */
namespace JellyPhysics
{
    public enum ObjectiveConfigType
    {
        CollectColor,
        ClearType,
        CollectBrush,
        CollectModifier,
        CollectType,
        DontDestroy,
        Score
    }
}

/*
 * The collection size types: Normal, Medium and Fat.
 */
namespace JellyPhysics
{
    public enum CollectionSizeType
    {
        Normal,
        Medium,
        Fat
    }
}

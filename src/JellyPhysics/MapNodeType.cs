/*
 * The kinds of map node; MapService searches for the Factory ones.
 */
namespace JellyPhysics
{
    public enum MapNodeType
    {
        Level,
        Factory
    }
}

/*
 * The features that FeatureConfig switches on by listing them.
 */
namespace JellyPhysics
{
    public enum Feature
    {
        Offers,
        Factories
    }
}

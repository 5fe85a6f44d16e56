namespace JellyPhysics
{
    /// <summary>
    /// A sprite collection asset: the sprites of one kind of jelly in one colour and size.
    /// </summary>
    public class SpriteCollectionContainer : UnityEngine.Object
    {
    }
}

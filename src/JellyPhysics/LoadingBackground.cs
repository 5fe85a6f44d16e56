/*
 * The loading backgrounds: Ingame and Metagame.
 */
namespace JellyPhysics
{
    public enum LoadingBackground
    {
        Ingame,
        Metagame
    }
}

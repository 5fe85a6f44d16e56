/*
 * The modifier kinds that objectives and their configs refer to.
 */
namespace JellyPhysics
{
    public enum ModifierType
    {
        BadJelly,
        Mover,
        Cloner,
        DestroyOnLastHit,
        Blocker,
        Fixed,
        NonDestroyableFixed,
        Key,
        Lock,
        NonDestroyable
    }
}

/*
 * The kinds a puzzle piece can take; values count from 0 in the listed order.
 */
namespace JellyPhysics
{
    public enum PuzzlePieceType
    {
        BlockerSmall,
        BlockerMedium,
        BlockerHard,
        BlockerSlime,
        BadBlocker,
        BadJelly,
        Barrel,
        Boulder,
        Crate
    }
}

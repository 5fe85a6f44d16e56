/*
 * Names the kind of a puzzle piece through one Type field.
 */
namespace JellyPhysics
{
    public class PuzzlePieceConfig
    {
        public PuzzlePieceType Type;
    }
}

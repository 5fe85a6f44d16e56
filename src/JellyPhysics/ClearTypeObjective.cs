/*
 * An objective about a piece type, read from its config's PieceType field.
 */
namespace JellyPhysics
{
    public class ClearTypeObjective : Objective
    {
        public ClearTypeObjective(ObjectiveConfig config) : base(config)
        {
        }

        public PuzzlePieceType CollectedTypeName
        {
            get { return Config.PieceType; }
        }
    }
}

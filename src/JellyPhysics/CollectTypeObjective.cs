/*
 * An objective about a piece type, read from its config's PieceType field.
 */
namespace JellyPhysics
{
    public class CollectTypeObjective : Objective
    {
        public CollectTypeObjective(ObjectiveConfig config) : base(config)
        {
        }

        public PuzzlePieceType CollectedTypeName
        {
            get { return Config.PieceType; }
        }
    }
}

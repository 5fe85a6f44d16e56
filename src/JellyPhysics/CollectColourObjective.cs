/*
 * An objective about a piece colour, read from its config's Colour field.
 */
namespace JellyPhysics
{
    public class CollectColourObjective : Objective
    {
        public CollectColourObjective(ObjectiveConfig config) : base(config)
        {
        }

        public PuzzlePieceColor CollectedColour
        {
            get { return Config.Colour; }
        }
    }
}

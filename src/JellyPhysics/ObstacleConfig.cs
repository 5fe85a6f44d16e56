/*
 * A level's obstacle file: its list of puzzle piece configs.
 */
namespace JellyPhysics
{
    public class ObstacleConfig
    {
        public PuzzlePieceConfig[] Obstacles;
    }
}

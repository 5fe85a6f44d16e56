namespace JellyPhysics
{
    /// <summary>
    /// A level as it is played: a level definition with its place on the map, tutorial and obstacles.
    /// </summary>
    public class LevelConfig
    {
        public string BranchName;
        public int Index;
        public string LevelBackground;
        public string LevelBoundary;
        public ObjectiveConfig[] LevelObjectives;
        public string LevelName;
        public string DropsDefinitionConfig;
        public string TrackingId;
        public int LevelNumber;
        public TutorialConfig TutorialConfig;
        public PuzzlePieceConfig[] LevelObstacles;
    }
}

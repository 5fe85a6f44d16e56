namespace JellyPhysics
{
    /// <summary>
    /// A level's definition file; TutorialName and Obstacles name the files of its tutorial and
    /// obstacles.
    /// </summary>
    public class LevelDefinitionConfig
    {
        public string Background;
        public string LevelBoundary;
        public ObjectiveConfig[] Objectives;
        public string LevelName;
        public string DropsDefinitionConfig;
        public string TrackingId;
        public int LevelNumber;
        public string TutorialName;
        public string Obstacles;
    }
}

namespace JellyPhysics
{
    /// <summary>
    /// A tier of a level node: a level definition for each stage, the player at CurrentStage.
    /// </summary>
    public class LevelTierConfig
    {
        public string[] LevelDefinitionNames;
        public int CurrentStage;

        public string CurrentLevelDefinitionName
        {
            get { return GetLevelDefinitionForStage(CurrentStage); }
        }

        public string GetLevelDefinitionForStage(int stage)
        {
            return LevelDefinitionNames[stage];
        }
    }
}

using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// What the screen before a level shows: the node, its area and the objectives of each tier.
    /// </summary>
    public class PreGameUIConfig
    {
        public readonly int ShownLevelIndex;
        public readonly int AreaID;
        public readonly MapNodeConfig NodeConfig;
        public readonly int SelectedTier;
        public readonly List<ObjectiveConfig[]> Objectives;

        public PreGameUIConfig(int shownLevelIndex, int areaID, MapNodeConfig nodeConfig, int selectedTier, List<ObjectiveConfig[]> objectives)
        {
            ShownLevelIndex = shownLevelIndex;
            AreaID = areaID;
            NodeConfig = nodeConfig;
            SelectedTier = selectedTier;
            Objectives = objectives;
        }
    }
}

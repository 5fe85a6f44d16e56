using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// Obstacles by level name that replace the level's obstacle file.
    /// </summary>
    public class LevelObstacleOverrideConfig
    {
        public Dictionary<string, ObstacleConfig> LevelObstacleOverrides;
    }
}

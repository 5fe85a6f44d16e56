using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// Level definitions that replace the files of the same name.
    /// </summary>
    public class LevelDefOverrideConfig
    {
        public Dictionary<string, LevelDefinitionConfig> LevelDefOverrides;
    }
}

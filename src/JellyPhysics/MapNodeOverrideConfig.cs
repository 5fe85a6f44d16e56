using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// Map nodes by "&lt;branch&gt;_&lt;index&gt;" that replace the cached node there.
    /// </summary>
    public class MapNodeOverrideConfig
    {
        public Dictionary<string, MapNodeConfig> MapNodeOverrides;
    }
}

using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// A branch of the map: its nodes by index.
    /// </summary>
    public class MapBranchConfig
    {
        public Dictionary<int, MapNodeConfig> MapNodeConfigsMap = new Dictionary<int, MapNodeConfig>();
    }
}

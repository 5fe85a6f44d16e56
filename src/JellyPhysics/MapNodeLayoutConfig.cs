using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// An area's map buttons: the root button and the others by name.
    /// </summary>
    public class MapNodeLayoutConfig
    {
        public MapNodeButtonConfig RootNodeButton;
        public Dictionary<string, MapNodeButtonConfig> NodesMap = new Dictionary<string, MapNodeButtonConfig>();
    }
}

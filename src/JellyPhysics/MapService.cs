using System;
using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// The map's nodes, as the branches of the config service hold them.
    /// </summary>
    public class MapService : AbstractService, IMapService
    {
        /// <summary>
        /// The factory node of the node's branch nearest to it by index, or None.
        /// </summary>
        public Option<NodeModel> TryGetClosestFactoryToNode(NodeModel node)
        {
            NodeModel closest = null;
            Option<MapBranchConfig> branch = ServiceLocator.Get<IConfigService>().GetBranchConfig(node.BranchName);
            if (branch.HasValue)
            {
                foreach (KeyValuePair<int, MapNodeConfig> entry in branch.Value.MapNodeConfigsMap)
                {
                    if (entry.Value.Type == MapNodeType.Factory && (closest == null || Math.Abs(entry.Key - node.Index) < Math.Abs(closest.Index - node.Index)))
                    {
                        closest = new NodeModel(node.BranchName, entry.Key, entry.Value);
                    }
                }
            }
            return closest;
        }
    }
}

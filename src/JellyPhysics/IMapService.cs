/*
 * Map queries; MapService answers with a node's closest factory in its branch.
 */
namespace JellyPhysics
{
    public interface IMapService
    {
        Option<NodeModel> TryGetClosestFactoryToNode(NodeModel node);
    }
}

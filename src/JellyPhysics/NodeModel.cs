namespace JellyPhysics
{
    /// <summary>
    /// A node on the map: its branch, its index in the branch and its config.
    /// </summary>
    public class NodeModel
    {
        public readonly string BranchName;
        public readonly int Index;
        public readonly MapNodeConfig NodeConfig;

        public NodeModel(string branchName, int index, MapNodeConfig nodeConfig)
        {
            BranchName = branchName;
            Index = index;
            NodeConfig = nodeConfig;
        }
    }
}

namespace JellyPhysics
{
    /// <summary>
    /// A map node: a level node or a factory node, by Type.
    /// </summary>
    public class MapNodeConfig
    {
        public MapNodeType Type;
        public LevelNodeConfig LevelNode;
        public FactoryNodeConfig factoryNode;
    }
}

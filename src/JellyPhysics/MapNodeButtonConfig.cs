/*
 * A map button's config: the name of its branch.
 */
namespace JellyPhysics
{
    public class MapNodeButtonConfig
    {
        public string BranchName;
    }
}

/*
 * Config lookup by type or by branch name; each result is an Option.
 */
namespace JellyPhysics
{
    public interface IConfigService
    {
        Option<T> GetConfig<T>();

        Option<MapBranchConfig> GetBranchConfig(string branchName);
    }
}

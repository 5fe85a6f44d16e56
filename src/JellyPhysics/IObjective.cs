/*
 * What every objective exposes: the type taken from its config.
 */
namespace JellyPhysics
{
    public interface IObjective
    {
        ObjectiveConfigType ObjectiveConfigType { get; }
    }
}

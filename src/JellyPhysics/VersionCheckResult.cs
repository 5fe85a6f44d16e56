/*
 * Outcomes of a client version check, from no update up to a forced one.
 */
namespace JellyPhysics
{
    public enum VersionCheckResult
    {
        None,
        SoftUpdatePossible,
        ForcedUpdateNeeded
    }
}

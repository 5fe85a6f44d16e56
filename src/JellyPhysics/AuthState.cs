/*
 * The backend login states that ISBSCoreService.state reports.
 */
namespace JellyPhysics
{
    public enum AuthState
    {
        NotAuthenticated,
        Authenticating,
        Authenticated
    }
}

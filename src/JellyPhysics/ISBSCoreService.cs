/*
 * The backend login: its state, the user id and a scheduled retry of authentication.
 */
namespace JellyPhysics
{
    public interface ISBSCoreService
    {
        AuthState state { get; }

        string UserID { get; }

        void ScheduleAuthRetry();
    }
}

// Stand-in for the backend SDK's sign-in service, which is not on this machine: a sign-in succeeds
// with a user id made on the first sign-in and kept, unless a test's own call tells it to fail.
using System;
using Promises;

namespace Wooga.Services.Authentication
{
    public class AuthenticationClient
    {
        /// <summary>
        /// Set by a test to make sign-ins fail.
        /// </summary>
        public static bool FailSignIn;

        private UserContext _userContext;

        /// <summary>
        /// Null before a sign-in.
        /// </summary>
        public UserContext GetUserContext()
        {
            return _userContext;
        }

        public Promise<bool> AuthenticateAsync(int timeoutSeconds)
        {
            var promise = new Promise<bool>();
            if (FailSignIn)
            {
                promise.Reject(new TimeoutException("no answer within " + timeoutSeconds + " seconds"));
                return promise;
            }
            if (_userContext == null)
            {
                _userContext = new UserContext(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
            }
            promise.Resolve(true);
            return promise;
        }
    }
}

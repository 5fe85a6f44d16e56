// Stand-in for the backend SDK's signed-in user.
namespace Wooga.Services.Authentication
{
    public class UserContext
    {
        public readonly string user_id;
        public readonly string device_id;

        public UserContext(string userId, string deviceId)
        {
            user_id = userId;
            device_id = deviceId;
        }

        /// <summary>
        /// The user id as a person reads it out: its first eight characters, upper case.
        /// </summary>
        public string ReadableUserId
        {
            get { return user_id.Substring(0, 8).ToUpperInvariant(); }
        }
    }
}

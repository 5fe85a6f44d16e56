// Stand-in for the backend SDK's entry point: Init makes its sign-in client, kept across Inits;
// payment validation needs no Init.
using Wooga.Services.Authentication;

namespace Wooga.Services
{
    public static class SBS
    {
        /// <summary>
        /// Null before Init.
        /// </summary>
        public static AuthenticationClient Authentication { get; private set; }

        public static readonly PaymentValidationClient PaymentValidation = new PaymentValidationClient();

        public static void Init(string gameId, bool verboseLogging, string configVersion)
        {
            if (Authentication == null)
            {
                Authentication = new AuthenticationClient();
            }
            if (verboseLogging && ErrorAnalytics.Log.logHandler != null)
            {
                ErrorAnalytics.Log.logHandler(string.Format("SBS: started {0} with config version {1}", gameId, configVersion));
            }
        }
    }
}

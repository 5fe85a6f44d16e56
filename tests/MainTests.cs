/*
 * Starts the game through the Main component on a new GameObject. The test checks that services
 * come up from the bundled configs, that a sign-in failed at start succeeds on a later Update, and
 * that pause and quit messages reach the services. SendMessage calls the component's methods by
 * name.
 */
using UnityEngine;
using Wooga.Services.Authentication;
using Xunit;

namespace JellyPhysics.Tests
{
    public class MainTests
    {
        [Fact]
        public void MainStartsTheServicesTicksTheSignInRetryAndCleansUp()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                var gameObject = new GameObject("Main");
                // Sign-in fails only during AddComponent; the finally resets the static flag so
                // the retry and later tests can sign in.
                AuthenticationClient.FailSignIn = true;
                try
                {
                    gameObject.AddComponent<Main>();
                }
                finally
                {
                    AuthenticationClient.FailSignIn = false;
                }
                Assert.Equal("1.4.2", ServiceLocator.Get<IConfigService>().GetConfig<GameConfig>().Value.LatestClientVersion);
                Assert.Equal(550, ServiceLocator.Get<IPaymentService>().ResourcesForProductIdentifier("hc_pack_large")[0].Amount);
                Assert.True(log.Has("PaymentService initialized"));
                Assert.Equal(AuthState.NotAuthenticated, ServiceLocator.Get<ISBSCoreService>().state);

                // A 45-second frame gives this single Update that much time to pass for the retry.
                Time.deltaTime = 45f;
                gameObject.SendMessage("Update");
                Assert.Equal(AuthState.Authenticated, ServiceLocator.Get<ISBSCoreService>().state);
                gameObject.SendMessage("OnApplicationPause", false);
                Assert.True(log.Has("ErrorAnalytics: session started"));
                gameObject.SendMessage("OnApplicationQuit");
                Assert.True(log.Has("Main: cleaned up"));
                // No exception was logged during the whole run.
                Assert.False(log.Has("Exception: "));
            }
        }
    }
}

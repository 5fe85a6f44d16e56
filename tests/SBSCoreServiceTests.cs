/*
 * Tests that SBSCoreService starts crash reporting and the SDK, signs in, retries a failed
 * sign-in, reports sessions on resume and forwards logged exceptions. Each test registers a
 * Scheduler as IScheduler before building the service from JPEnvironment.Config. Outcomes are read
 * from the service's state and from captured log lines. Retry timing is driven by passing elapsed
 * seconds to Scheduler.Update rather than by waiting.
 */
using System;
using UnityEngine;
using Wooga.Services;
using Wooga.Services.Authentication;
using Wooga.Tracking;
using Xunit;

namespace JellyPhysics.Tests
{
    public class SBSCoreServiceTests
    {
        /// <summary>
        /// The scheduler is registered before construction so the new service can find it. Calling
        /// this twice with one scheduler gives both services the same one.
        /// </summary>
        private static SBSCoreService Create(Scheduler scheduler)
        {
            ServiceLocator.Add<IScheduler>(scheduler);
            return new SBSCoreService(JPEnvironment.Config);
        }

        [Fact]
        public void StartReportsCrashesStartsTheSdkAndSignsInOnce()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                SBSCoreService service = Create(new Scheduler());
                service.Start();
                Assert.Equal(AuthState.Authenticated, service.state);
                UserContext user = SBS.Authentication.GetUserContext();
                Assert.Equal(user.ReadableUserId, service.UserID);
                Assert.Equal(user.user_id, Tracking.sbsUserId);
                Assert.True(log.Has("ErrorAnalytics: started for jelly-staging"));
                Assert.True(log.Has("SBS: started jelly-staging with config version 1.4.0"));
                Assert.True(log.Has(string.Format("ErrorAnalytics: user {0} on device {1}", user.user_id, user.device_id)));

                // A second Start without Cleanup does not start the SDK again. After
                // Cleanup(true), Start runs it again, so the count becomes 2.
                service.Start();
                Assert.Equal(1, log.Count("SBS: started"));
                service.Cleanup(true);
                service.Start();
                Assert.Equal(2, log.Count("SBS: started"));
            }
        }

        [Fact]
        public void FailedSignInRetriesEvery45SecondsUntilItWorks()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                var scheduler = new Scheduler();
                SBSCoreService service = Create(scheduler);
                // This service shares the scheduler and is cleaned up after scheduling its retry.
                // This shows that a cleaned-up service never signs in when the retry fires.
                SBSCoreService cleanedUp = Create(scheduler);
                // This static flag makes every sign-in fail. It is reset in finally so later tests
                // are not affected.
                AuthenticationClient.FailSignIn = true;
                try
                {
                    service.Start();
                    cleanedUp.Start();
                    Assert.Equal(AuthState.NotAuthenticated, service.state);
                    service.ScheduleAuthRetry();
                    cleanedUp.ScheduleAuthRetry();
                    cleanedUp.Cleanup(true);
                    // 44 plus 0.5 seconds is still short of 45, so no retry has run yet. The next
                    // 0.5 reaches 45, and that retry succeeds because the flag was cleared.
                    scheduler.Update(44f);
                    AuthenticationClient.FailSignIn = false;
                    scheduler.Update(0.5f);
                    Assert.Equal(AuthState.NotAuthenticated, service.state);
                    scheduler.Update(0.5f);
                    Assert.Equal(AuthState.Authenticated, service.state);
                    // Another 90 seconds covers two more 45-second periods. The absent log line
                    // shows no further sign-in is attempted after success.
                    scheduler.Update(90f);
                    Assert.False(log.Has("ALREADY AUTHENTICATION"));
                    Assert.Equal(AuthState.NotAuthenticated, cleanedUp.state);
                }
                finally
                {
                    AuthenticationClient.FailSignIn = false;
                }
            }
        }

        [Fact]
        public void OnlyAResumeTellsCrashReportingThatASessionStarts()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                SBSCoreService service = Create(new Scheduler());
                service.Start();
                // Pausing logs no session start. Only the resume with false does.
                service.OnApplicationPause(true);
                Assert.False(log.Has("session started"));
                service.OnApplicationPause(false);
                Assert.True(log.Has("ErrorAnalytics: session started"));
            }
        }

        [Fact]
        public void ExceptionsLoggedAfterStartReachTheExceptionHandler()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                Create(new Scheduler()).Start();
                // An exception logged through Debug after Start appears as an error from
                // ExceptionHandler, with its type and message.
                Debug.LogException(new InvalidOperationException("boom"));
                Assert.True(log.Has("Error: ExceptionHandler: InvalidOperationException: boom"));
            }
        }
    }
}

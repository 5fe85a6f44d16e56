/*
 * Wraps the SBS backend. Start sets up error analytics, routes its log output to JPDebug,
 * initialises SBS with the game id and current config version, and then starts authentication if
 * that is enabled. Authentication state moves from NotAuthenticated to Authenticating, then to
 * Authenticated or back. TryAuthenticate makes a single attempt, and ScheduleAuthRetry arranges
 * further attempts through the IScheduler, keeping the pending action id in _retryAction. A
 * successful login cancels that retry and passes the user and device ids to error analytics and
 * tracking.
 */
using System;
using JellyPhysics.Analytics.SBS;
using JellyPhysics.API;
using Promises;
using UnityEngine;
using Wooga.Services;
using Wooga.Services.Authentication;
using Wooga.Services.ErrorAnalytics;
using Wooga.Tracking;
using Object = UnityEngine.Object;

namespace JellyPhysics
{
    public class SBSCoreService : AbstractService, ISBSCoreService
    {
        /// <summary>
        /// Delay handed to IScheduler.ScheduleAction for each authentication retry.
        /// </summary>
        private const float AUTH_RETRY_DELAY = 45.0f;

        private EnvironmentConfig _env;

        private bool _started;
        private bool _shouldAuthenticate;
        /// <summary>
        /// Id of the scheduled retry action; 0 means none is pending, which Cleanup and
        /// ScheduleAuthRetry check before cancelling.
        /// </summary>
        private int _retryAction;

        public SBSCoreService(EnvironmentConfig env, bool shouldAuthenticate = true)
        {
            _env = env;
            state = AuthState.NotAuthenticated;
            _shouldAuthenticate = shouldAuthenticate;
        }

        public AuthState state { get; private set; }
        /// <summary>
        /// Returns the readable id only once a user context with a user_id exists. Before
        /// authentication, or with no SBS authentication object, it returns string.Empty.
        /// </summary>
        public string UserID
        {
            get
            {
                if (SBS.Authentication != null)
                {
                    var uctx = SBS.Authentication.GetUserContext();
                    if (uctx != null && uctx.user_id != null)
                    {
                        return uctx.ReadableUserId;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The _started guard makes repeated Start calls do nothing until Cleanup clears it. Error
        /// analytics is initialised before SBS.Init and the first authentication attempt.
        /// </summary>
        public override void Start()
        {
            if (_started)
            {
                return;
            }

            StartErrorAnalytics();

            // setup JellyDebug logging
            Wooga.Services.ErrorAnalytics.Log.logHandler = JPDebug.WriteToConsole;

            string configVersion = ConfigService.ConfigVersion.ToString();
            JPDebug.LogInfo("SBSCoreService: Current config version: " + configVersion);

            SBS.Init(_env.SBSGameId, true, configVersion);
            if (_shouldAuthenticate)
            {
                TryAuthenticate();
            }
            _started = true;
        }

        private void StartErrorAnalytics()
        {
            // Unity exceptions are captured, and each one is also passed to
            // ExceptionHandler.Handle through the callback set below.
            ErrorAnalytics.Init(_env.SBSGameId, maxBreadcrumbs: 50, handleUnityExceptions: true);
            ErrorAnalytics.SetExceptionCallback(ExceptionHandler.Handle);
        }

        public override void OnApplicationPause(bool paused)
        {
            // Error analytics is notified of a new start only on resume, not on pause.
            if (!paused)
            {
                ErrorAnalytics.NotifyStart();
            }
        }

        /// <summary>
        /// Resetting _started lets a later Start initialise again. Any pending retry is cancelled
        /// so it cannot fire after cleanup.
        /// </summary>
        public override void Cleanup(bool triggeredManually)
        {
            _started = false;

            var scheduler = ServiceLocator.Get<IScheduler>();
            if(scheduler != null && _retryAction != 0)
            {
                scheduler.CancelAction(_retryAction);
            }
        }

        /// <summary>
        /// While authentication is wanted and not yet done, any earlier retry is cancelled and a
        /// new one is scheduled to call TryAuthenticate after AUTH_RETRY_DELAY; the trailing true
        /// is passed on to the scheduler. Otherwise any pending retry is cancelled and the id
        /// cleared.
        /// </summary>
        public void ScheduleAuthRetry()
        {
            if(_shouldAuthenticate && state != AuthState.Authenticated)
            {
                var scheduler = ServiceLocator.Get<IScheduler>();
                if(scheduler != null)
                {
                    scheduler.CancelAction(_retryAction); // in case we call the retry twice for some reason
                    _retryAction = scheduler.ScheduleAction(() =>
                    {
                        TryAuthenticate();
                    }, AUTH_RETRY_DELAY, true);

                    JPDebug.AddBreadcrumb("SBS CORE : Scheduled AuthRetry ActionID: " + _retryAction);
                }
            }
            else if(_retryAction != 0)
            {
                if (ServiceLocator.Has<IScheduler>())
                {
                    ServiceLocator.Get<IScheduler>().CancelAction(_retryAction);
                    _retryAction = 0;
                }
            }
        }

        /// <summary>
        /// Returns early while an attempt is running or after success; after success it also
        /// cancels the retry. The result arrives on the main thread through QueueOnMainThread. Both
        /// the success and error callbacks leave state at NotAuthenticated on failure, so a later
        /// retry can try again.
        /// </summary>
        private void TryAuthenticate(int timeout = 30)
        {
            if (state == AuthState.Authenticating)
            {
                JPDebug.AddBreadcrumb("SBS CORE : ALREADY AUTHENTICATING");
                return;
            }

            if (state == AuthState.Authenticated)
            {
                if (ServiceLocator.Has<IScheduler>())
                {
                    ServiceLocator.Get<IScheduler>().CancelAction(_retryAction);
                }
                var uctx = SBS.Authentication.GetUserContext();
                JPDebug.AddBreadcrumb("SBS CORE : ALREADY AUTHENTICATION [USER_ID = " + uctx.user_id + ", DEVICE_ID = "+ uctx.device_id +"]");
                return;
            }

            JPDebug.AddBreadcrumb("SBS CORE : AUTHENTICATING ... [APP ID = " + _env.SBSGameId + "]");
            // State is set before the async call so that overlapping calls stop at the guard
            // above.
            state = AuthState.Authenticating;
            SBS.Authentication.AuthenticateAsync(timeout).QueueOnMainThread(success =>
            {
                // Success only counts once the user context can be read; otherwise state falls back
                // to NotAuthenticated and the retry keeps running.
                state = success ? AuthState.Authenticated : AuthState.NotAuthenticated;
                if (success)
                {
                    UserContext uctx = null;
                    try
                    {
                        uctx = SBS.Authentication.GetUserContext();
                        success = uctx != null;
                    }
                    catch (NullReferenceException)
                    {
                        JPDebug.LogWarning("SBSCoreService", "Failed to get user context.");
                        success = false;
                    }
                    if (success)
                    {
                        if (ServiceLocator.Has<IScheduler>())
                        {
                            ServiceLocator.Get<IScheduler>().CancelAction(_retryAction);
                            _retryAction = 0;
                        }
                        JPDebug.AddBreadcrumb("SBS CORE : AUTHENTICATION SUCCESSFUL [USER_ID = " + uctx.user_id + ", DEVICE_ID = " + uctx.device_id + "]");
                        ErrorAnalytics.UpdateSbsInfo(uctx.device_id, uctx.user_id);
                        Tracking.sbsUserId = uctx.user_id;
                    }
                }
                if (!success)
                {
                    state = AuthState.NotAuthenticated;
                    JPDebug.AddBreadcrumb("SBS CORE : AUTHENTICATION FAILED");
                }

            }, error =>
            {
                // The error path does not schedule a retry itself; further attempts come only from
                // ScheduleAuthRetry.
                state = AuthState.NotAuthenticated;
                JPDebug.AddBreadcrumb("SBS CORE : AUTHENTICATION ERROR " + error.Message);
            });
        }
    }
}

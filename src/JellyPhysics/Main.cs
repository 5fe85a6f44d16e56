/*
 * Builds the services in a fixed order and registers each with ServiceLocator under its interface.
 * It also keeps each one in a list, then calls Start on each in that order. After that it asks the
 * backend core service to schedule an auth retry. Update drives the scheduler with the frame time.
 * Pause, resume and quit pass to every service in registration order.
 */
using System.Collections.Generic;
using JellyPhysics.Analytics.SBS;
using UnityEngine;

namespace JellyPhysics
{
    /// <summary>
    /// The game's start: creates the services, registers them under their interfaces and starts
    /// them; ticks the scheduler each frame, hands pause and resume on, and cleans up at quit.
    /// </summary>
    public class Main : MonoBehaviour
    {
        private readonly List<AbstractService> _services = new List<AbstractService>();
        private readonly Scheduler _scheduler = new Scheduler();

        private void Awake()
        {
            Register<IScheduler>(_scheduler);
            Register<IPlayerStateService>(new PlayerStateService());
            Register<IConfigService>(new ConfigService());
            Register<ITrackingService>(new TrackingService());
            // Reads JPEnvironment.Config, so the environment file is loaded here on first use.
            Register<ISBSCoreService>(new SBSCoreService(JPEnvironment.Config));
            Register<IPaymentService>(new PaymentService());
            Register<IMapService>(new MapService());

            foreach (AbstractService service in _services)
            {
                service.Start();
            }
            // This runs after every Start call, so each service it reaches has already started.
            ServiceLocator.Get<ISBSCoreService>().ScheduleAuthRetry();
        }

        private void Update()
        {
            _scheduler.Update(Time.deltaTime);
        }

        private void OnApplicationPause(bool paused)
        {
            JPDebug.LogInfo(paused ? "Main: paused" : "Main: resumed");
            foreach (AbstractService service in _services)
            {
                service.OnApplicationPause(paused);
            }
        }

        private void OnApplicationQuit()
        {
            foreach (AbstractService service in _services)
            {
                service.Cleanup(false);
            }
            JPDebug.LogInfo("Main: cleaned up");
        }

        private void Register<T>(T service)
        {
            ServiceLocator.Add<T>(service);
            // Each service must derive from AbstractService; otherwise this cast throws after
            // ServiceLocator.Add has already run.
            _services.Add((AbstractService)(object)service);
        }
    }
}

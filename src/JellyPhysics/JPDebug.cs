using UnityEngine;
using Wooga.Services.ErrorAnalytics;

namespace JellyPhysics
{
    /// <summary>
    /// The game's logging, through the engine's log.
    /// </summary>
    public static class JPDebug
    {
        public static void LogInfo(string message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(string tag, string message)
        {
            Debug.LogWarning(tag + ": " + message);
        }

        public static void LogError(string tag, string message)
        {
            Debug.LogError(tag + ": " + message);
        }

        /// <summary>
        /// Logs an error when the condition is false; does not throw.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Debug.LogError(message);
            }
        }

        /// <summary>
        /// Kept by crash reporting, to be sent with a report.
        /// </summary>
        public static void AddBreadcrumb(string breadcrumb)
        {
            ErrorAnalytics.AddBreadcrumb(breadcrumb);
        }

        /// <summary>
        /// The backend SDK's log handler: its lines go to the log.
        /// </summary>
        public static void WriteToConsole(string message)
        {
            Debug.Log(message);
        }
    }
}

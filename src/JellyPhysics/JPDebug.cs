using UnityEngine;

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
    }
}

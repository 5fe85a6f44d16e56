// Stand-in for the engine's Debug log: writes to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Takes only a string, where Unity's Debug.Log, LogWarning and LogError take any object
        /// and may also take a context object.
        /// </summary>
        public static void Log(string message)
        {
            // The stack trace is always empty here, where Unity by default hands
            // logMessageReceived the caller's stack trace.
            Application.Log(message, string.Empty, LogType.Log);
        }

        public static void LogWarning(string message)
        {
            Application.Log(message, string.Empty, LogType.Warning);
        }

        public static void LogError(string message)
        {
            Application.Log(message, string.Empty, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }
}

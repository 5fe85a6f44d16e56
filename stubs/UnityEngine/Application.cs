// Stand-in for the engine's Application: the host's settings, the client version and the log event.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The scripts run as in the editor unless the host says otherwise.
        public static bool isEditor = true;
        public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;

        public static event Action<string, string, LogType> logMessageReceived;

        /// <summary>
        /// The client version: the bundleVersion line of ProjectSettings/ProjectSettings.asset.
        /// </summary>
        public static string version
        {
            get { return File.ReadAllText("ProjectSettings/ProjectSettings.asset").Replace("bundleVersion:", string.Empty).Trim(); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.GetFullPath("Assets/StreamingAssets"); }
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
            Action<string, string, LogType> handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }
}

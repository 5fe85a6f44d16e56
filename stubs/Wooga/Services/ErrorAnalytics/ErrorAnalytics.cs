// Stand-in for the backend SDK's crash reporting, whose server is not on this machine: it keeps the
// last breadcrumbs, hands exceptions logged through the engine to the game's callback, and writes its
// own lines through Log.logHandler.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wooga.Services.ErrorAnalytics
{
    public static class ErrorAnalytics
    {
        private static readonly Queue<string> _breadcrumbs = new Queue<string>();
        private static int _maxBreadcrumbs;
        private static Action<string, string> _exceptionCallback;

        public static void Init(string gameId, int maxBreadcrumbs, bool handleUnityExceptions)
        {
            _maxBreadcrumbs = maxBreadcrumbs;
            Application.logMessageReceived -= OnLogMessage;
            if (handleUnityExceptions)
            {
                Application.logMessageReceived += OnLogMessage;
            }
            Write("started for " + gameId);
        }

        public static void SetExceptionCallback(Action<string, string> callback)
        {
            _exceptionCallback = callback;
        }

        public static void NotifyStart()
        {
            Write("session started");
        }

        public static void UpdateSbsInfo(string deviceId, string userId)
        {
            Write(string.Format("user {0} on device {1}", userId, deviceId));
        }

        public static void AddBreadcrumb(string breadcrumb)
        {
            _breadcrumbs.Enqueue(breadcrumb);
            while (_breadcrumbs.Count > _maxBreadcrumbs)
            {
                _breadcrumbs.Dequeue();
            }
            Write(breadcrumb);
        }

        private static void OnLogMessage(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception && _exceptionCallback != null)
            {
                Write(string.Format("reporting {0} with {1} breadcrumbs", condition, _breadcrumbs.Count));
                _exceptionCallback(condition, stackTrace);
            }
        }

        private static void Write(string line)
        {
            if (Log.logHandler != null)
            {
                Log.logHandler("ErrorAnalytics: " + line);
            }
        }
    }
}

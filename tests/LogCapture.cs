using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JellyPhysics.Tests
{
    /// <summary>
    /// Records what the engine's log receives while it is alive, as "Type: message" lines. A service's
    /// background fetch may log too, so lines are read under the lock.
    /// </summary>
    public sealed class LogCapture : IDisposable
    {
        private readonly List<string> _lines = new List<string>();

        public LogCapture()
        {
            Application.logMessageReceived += OnLog;
        }

        public bool Has(string text)
        {
            return Count(text) > 0;
        }

        public int Count(string text)
        {
            lock (_lines)
            {
                return _lines.FindAll(line => line.Contains(text)).Count;
            }
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (_lines)
            {
                _lines.Add(type + ": " + condition);
            }
        }
    }
}

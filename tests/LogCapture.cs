using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JellyPhysics.Tests
{
    /// <summary>
    /// Records what the engine's log receives while it is alive, as "Type: message" lines.
    /// </summary>
    public sealed class LogCapture : IDisposable
    {
        public readonly List<string> Lines = new List<string>();

        public LogCapture()
        {
            Application.logMessageReceived += OnLog;
        }

        public bool Has(string text)
        {
            return Lines.Exists(line => line.Contains(text));
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            lock (Lines)
            {
                Lines.Add(type + ": " + condition);
            }
        }
    }
}

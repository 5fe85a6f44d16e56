// Stand-in for the backend SDK's tracking, whose server is not on this machine: an event is written
// to the log with the user id.
using System.Collections.Generic;
using UnityEngine;

namespace Wooga.Tracking
{
    public static class Tracking
    {
        public static string sbsUserId;

        public static void Track(string eventName, Dictionary<string, object> parameters)
        {
            var fields = new List<string>();
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                fields.Add(parameter.Key + "=" + parameter.Value);
            }
            Debug.Log(string.Format("Tracking [{0}] {1}: {2}", sbsUserId, eventName, string.Join(", ", fields)));
        }
    }
}

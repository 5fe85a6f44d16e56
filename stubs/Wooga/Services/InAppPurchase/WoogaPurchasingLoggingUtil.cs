// Stand-in for the in-app purchase SDK's logging switch: with VerboseLogging on, the SDK logs what it does.
using UnityEngine;

namespace Wooga.Services.InAppPurchase
{
    public static class WoogaPurchasingLoggingUtil
    {
        public static bool VerboseLogging;

        internal static void Log(string message)
        {
            if (VerboseLogging)
            {
                Debug.Log("WoogaPurchasing: " + message);
            }
        }
    }
}

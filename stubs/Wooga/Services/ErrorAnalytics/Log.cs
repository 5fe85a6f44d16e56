// Stand-in for the backend SDK's log hook: the SDK writes its own lines through logHandler.
using System;

namespace Wooga.Services.ErrorAnalytics
{
    public static class Log
    {
        public static Action<string> logHandler;
    }
}

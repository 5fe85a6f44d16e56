namespace JellyPhysics
{
    /// <summary>
    /// The game's reaction to an exception that crash reporting captured.
    /// </summary>
    public static class ExceptionHandler
    {
        public static void Handle(string condition, string stackTrace)
        {
            JPDebug.LogError("ExceptionHandler", condition + "\n" + stackTrace);
        }
    }
}

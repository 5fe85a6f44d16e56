namespace JellyPhysics
{
    /// <summary>
    /// The environment the build runs in (CI, Staging or Production) and its backend game id.
    /// </summary>
    public class EnvironmentConfig
    {
        public string Type;
        public string SBSGameId;
    }
}

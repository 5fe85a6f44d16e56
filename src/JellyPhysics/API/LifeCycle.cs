namespace JellyPhysics.API
{
    public static class LifeCycle
    {
        /// <summary>
        /// True when the host starts the game scene alone, without the map.
        /// </summary>
        public static bool PlayingGameSceneOnly { get; set; }
    }
}

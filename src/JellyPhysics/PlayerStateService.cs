namespace JellyPhysics
{
    /// <summary>
    /// The player's state.
    /// </summary>
    public class PlayerStateService : AbstractService, IPlayerStateService
    {
        public int LastPlayedWorldID { get; set; }
    }
}

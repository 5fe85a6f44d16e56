using System.Collections.Generic;

namespace JellyPhysics
{
    public interface IPlayerStateService
    {
        /// <summary>
        /// The world the player played last; the map sets it when a world is played.
        /// </summary>
        int LastPlayedWorldID { get; set; }

        void AddResources(List<Resource> resources);

        int GetResourceAmount(ResourceType type);
    }
}

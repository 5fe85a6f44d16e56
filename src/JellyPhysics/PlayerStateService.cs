/*
 * Keeps the player's resource amounts in memory, in a dictionary by type, along with the last
 * played world id.
 */
using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// The player's state: the world played last and the amount of each resource.
    /// </summary>
    public class PlayerStateService : AbstractService, IPlayerStateService
    {
        private readonly Dictionary<ResourceType, int> _resources = new Dictionary<ResourceType, int>();

        public int LastPlayedWorldID { get; set; }

        public void AddResources(List<Resource> resources)
        {
            foreach (Resource resource in resources)
            {
                // Example: with 5 held, a list holding 3 and then 2 of that type leaves 10;
                // duplicate entries add up.
                _resources[resource.Type] = GetResourceAmount(resource.Type) + resource.Amount;
            }
        }

        public int GetResourceAmount(ResourceType type)
        {
            int amount;
            // A missing type leaves amount at its default 0, so a type never added reads as 0.
            _resources.TryGetValue(type, out amount);
            return amount;
        }
    }
}

/*
 * A level node's three tiers, each with its own list of stages.
 */
namespace JellyPhysics
{
    public class LevelNodeConfig
    {
        public LevelTierConfig Tier1;
        public LevelTierConfig Tier2;
        public LevelTierConfig Tier3;
    }
}

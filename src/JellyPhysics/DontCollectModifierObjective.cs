/*
 * An objective about a modifier, read from its config's Modifier field, as CollectedModifier.
 */
namespace JellyPhysics
{
    public class DontCollectModifierObjective : Objective
    {
        public DontCollectModifierObjective(ObjectiveConfig config) : base(config)
        {
        }

        public ModifierType CollectedModifier
        {
            get { return Config.Modifier; }
        }
    }
}

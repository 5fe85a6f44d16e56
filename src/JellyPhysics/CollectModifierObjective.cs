/*
 * An objective about a modifier, read from its config's Modifier field.
 */
namespace JellyPhysics
{
    public class CollectModifierObjective : Objective
    {
        public CollectModifierObjective(ObjectiveConfig config) : base(config)
        {
        }

        public ModifierType CollectedModifier
        {
            get { return Config.Modifier; }
        }
    }
}

/*
 * An objective that names a brush, read from its config's BrushName field.
 */
namespace JellyPhysics
{
    public class CollectBrushObjective : Objective
    {
        public CollectBrushObjective(ObjectiveConfig config) : base(config)
        {
        }

        public string CollectedBrushName
        {
            get { return Config.BrushName; }
        }
    }
}

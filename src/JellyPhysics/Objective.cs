namespace JellyPhysics
{
    /// <summary>
    /// An objective of a level, built from its config.
    /// </summary>
    public abstract class Objective : IObjective
    {
        protected readonly ObjectiveConfig Config;

        protected Objective(ObjectiveConfig config)
        {
            Config = config;
        }

        public ObjectiveConfigType ObjectiveConfigType
        {
            get { return Config.Type; }
        }

        /// <summary>
        /// The piece that the objective is about.
        /// </summary>
        public PuzzlePieceConfig ObjectivePuzzlePieceConfig()
        {
            return Config.PuzzlePiece;
        }
    }
}

namespace JellyPhysics
{
    /// <summary>
    /// A world: its name, which also names its bundle, and its areas.
    /// </summary>
    public class AreaOverviewConfig
    {
        public string Name;
        public AreaConfig[] Areas;
    }
}

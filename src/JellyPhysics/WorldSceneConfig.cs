using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// The world names by world id.
    /// </summary>
    public class WorldSceneConfig
    {
        public Dictionary<int, string> WorldScenesByID = new Dictionary<int, string>();
    }
}

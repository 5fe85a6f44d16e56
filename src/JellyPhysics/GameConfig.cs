/*
 * The latest and the minimum client version, as strings.
 */
namespace JellyPhysics
{
    public class GameConfig
    {
        public string LatestClientVersion;
        public string MinClientVersion;
    }
}

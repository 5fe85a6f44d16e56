// Stand-in for the engine's Time: the host sets deltaTime each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }
}

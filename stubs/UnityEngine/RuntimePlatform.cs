// Stand-in for the engine's RuntimePlatform: where the game runs.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxEditor,
        Android,
        IPhonePlayer
    }
}

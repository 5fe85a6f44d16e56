// Stand-in for the engine's (Unity's) UnityEngine.Object: the base of what the engine names.
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }
}

// Stand-in for the engine's MonoBehaviour: a script component; GameObject calls its messages.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
    }
}

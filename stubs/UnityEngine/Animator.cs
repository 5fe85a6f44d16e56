// Stand-in for the engine's Animator: the component whose states StateMachineBehaviours watch.
namespace UnityEngine
{
    public class Animator : Component
    {
    }
}

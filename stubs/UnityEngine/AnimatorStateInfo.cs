// Stand-in for the engine's AnimatorStateInfo: what the animator tells of the state entered.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}

// Stand-in for the engine's StateMachineBehaviour: the animator calls OnStateEnter when its state is entered.
namespace UnityEngine
{
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}

/*
 * Invokes the assigned OnHide callback whenever the Animator enters the state carrying this
 * behaviour.
 */
using System;
using UnityEngine;

public class OnHiddenStateBehaviour : StateMachineBehaviour
{
    public Action OnHide;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(OnHide != null)
        {
            OnHide();
        }
    }
}

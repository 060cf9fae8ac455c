/*
 * Animator state behaviour that forwards the state's enter, per-frame update and exit callbacks to
 * inspector-assigned events. Each event receives the GameObject of the Animator running the state,
 * so one listener can tell which object changed.
 */
using UnityEngine;

public class AnimEvents : StateMachineBehaviour
{
    public GameObjectEvent StateEnter;
    public GameObjectEvent StateExit;
    public GameObjectEvent StateUpdate;
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateExit.Invoke(animator.gameObject);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateUpdate.Invoke(animator.gameObject);
    }
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StateEnter.Invoke(animator.gameObject);
    }
}

/*
 * On entering the state, sets On to Value on the first RayStarter under the Animator's parent,
 * inactive ones included.
 */
using UnityEngine;

public class RayStarterSet : StateMachineBehaviour
{
    public bool Value;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var rayStarter = animator.transform.parent.GetComponentInChildren<RayStarter>(true);
        rayStarter.On = Value;
    }
}

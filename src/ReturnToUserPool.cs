/*
 * Defines pool-returnable objects, and a state behaviour that returns every such object under the
 * Animator's parent, inactive ones included, when its state exits.
 */
using UnityEngine;

public interface IUserPoolable
{
    void ReturnToPool();
}

public class ReturnToUserPool : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var poolables = animator.transform.parent.GetComponentsInChildren<IUserPoolable>(true);
        foreach (var p in poolables)
            p.ReturnToPool();
    }
}

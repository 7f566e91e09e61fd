/*
 * Calls Corridor.Instance.PeppaRepair whenever the animator state carrying this behaviour exits.
 */
using UnityEngine;

public class HitStop : StateMachineBehaviour 
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        Corridor.Instance.PeppaRepair();
    }
}

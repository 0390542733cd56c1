/*
 * On each update while the animator state runs, this may randomly fire the jiggle trigger.
 */
using UnityEngine;

public class JiggleAction : StateMachineBehaviour {
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // Integer Range excludes 360, so each update has a 1-in-360 chance of zero.
        int randIndex = UnityEngine.Random.Range(0,360);
        if (randIndex == 0){
            animator.SetTrigger("jiggle");
        }
    }

}

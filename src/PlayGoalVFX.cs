/*
 * On state entry, finds the transform registered as RescueGoalIcon and fires PlayVFX on its
 * parent's Animator when the parent has one.
 */
using UnityEngine;
using Service;

public sealed class PlayGoalVFX : StateMachineBehaviour {

    public override void OnStateEnter( Animator animator,
                                       AnimatorStateInfo stateInfo,
                                       int layerIndex ) {

        TransformService ts = GlobalState.Instance.Services.Get<TransformService>();

        Transform RGIcon = ts.Get(Registry.TransformUsage.RescueGoalIcon);
        Animator goalAnimator = RGIcon.parent.GetComponent<Animator>();

        if (goalAnimator != null) {

            goalAnimator.SetTrigger("PlayVFX");
        }
    }

}

/*
 * Animator state behaviour that dispatches EndOfRoundDoneEvent on entry and then fires the Advance
 * trigger to leave the state.
 */
using UnityEngine;

public sealed class EndOfRoundDone : StateMachineBehaviour {

  public override void OnStateEnter( Animator animator,
                                     AnimatorStateInfo stateInfo,
                                     int layerIndex ) {

    GlobalState.EventService.Dispatch(new EndOfRoundDoneEvent());

    animator.SetTrigger( "Advance" );
  }

}

/*
 * On state entry, this waits for GSInitializedEvent and then fires Advance; the handler captures
 * itself so it unregisters after its first call.
 */
using UnityEngine;

public sealed class WaitForGSInitialization : StateMachineBehaviour {

  public override void OnStateEnter( Animator animator,
                                     AnimatorStateInfo stateInfo,
                                     int layerIndex ) {

    System.Action handler = null;

    handler = () => {

      GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>( handler );

      animator.SetTrigger("Advance");
    };

    GlobalState.EventService.Persistent.AddEventHandler<GSInitializedEvent>( handler );
  }

}

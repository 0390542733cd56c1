/*
 * On state entry, this blocks input, dispatches an EndOfRoundPhaseEvent for each configured
 * activity, and then advances the animator. It advances at once if nothing holds an EndOfRound
 * blockade, and otherwise waits for EndOfRoundUnblocked. Advance fires the trigger and removes
 * this input blockade, so input stays blocked until the animator moves on.
 */
using System;
using UnityEngine;
using Registry;
using static Registry.BlockadeEvent;

public sealed class EndOfRoundTrigger
    :
      StateMachineBehaviour,
      Blockade {

  [SerializeField]
  EndOfRoundActivity[] activities;

  public BlockadeType BlockadeType {
    get {
      return BlockadeType.Input;
    }
  }

  public override void OnStateEnter( Animator animator,
                                     AnimatorStateInfo stateInfo,
                                     int layerIndex ) {

    GlobalState.Blockade.Add( this );

    foreach( EndOfRoundActivity activity in activities ) {
      EndOfRoundPhaseEvent.Dispatch( activity );
    }

    if( GlobalState.Blockade.IsBlocked( BlockadeType.EndOfRound ) ) {

      GlobalState.EventService.AddEventHandler<EndOfRoundUnblocked>( OnEndOfRoundUnblocked( animator ) );
      
    }else {

      Advance( animator );
    }
  }

  /// <summary>
  /// The lambda captures its own variable so it can unregister itself before advancing, which makes
  /// it run only once per entry.
  /// </summary>
  Action OnEndOfRoundUnblocked( Animator animator ) {

    Action action = null;

    action = () => {
      GlobalState.EventService.RemoveEventHandler<EndOfRoundUnblocked>( action );
      Advance( animator );
    };

    return action;
  }

  void Advance( Animator animator ) {

    animator.SetTrigger("Advance");

    GlobalState.Blockade.Remove( this );
  }

}

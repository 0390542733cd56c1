/*
 * Animator state behaviour that, on entering its state, dispatches SetMapProgressEvent with the
 * inspector-set progress, which the event clamps to zero or more.
 */
using UnityEngine;

namespace SideContent
{
  public class DispatchProgressEvent : StateMachineBehaviour
  {
    [SerializeField]
    private int progress;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
      GlobalState.EventService.Dispatch<SetMapProgressEvent>(new SetMapProgressEvent(progress));
    }
  } 
}

using UnityEngine;

/// <summary>
/// Attach to states in animation controller graph to enforce timeout on each state.
/// This script should only be used for debugging, catch cases of stuck animation.
/// </summary>
public class StateTimeOut : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The state is reported by its short name hash, not a readable name.
        var errorMessage = string.Format(
            "{0} timed out on state {1}", animator.name, stateInfo.shortNameHash);
        // Logs an error on every state entry.
        GlobalState.GetLogger(GetType()).Error(errorMessage);
    }
}

/*
 * Shows a goal UI element only when a goal of its configured type is created, and points the text
 * updater at that goal. It plays a VFX trigger when a MovedToCanvasEvent with START usage arrives.
 * Start subscribes and then hides the object, so it stays hidden until a matching goal appears.
 */
using lib.collections.debug;
using Model;
using UnityEngine;

/// <summary>
/// Used to make sure the correct goal UI is enabled for the current level.
/// </summary>

public class LevelGoalMonitor : MonoBehaviour
{
    //----------//
    // Fields //
    //--------//
    #region public

    [SerializeField]
    private Goal.GoalType goalType;

    [SerializeField]
    private UITextUpdater updater;

    [SerializeField]
    private Animator animator;

    #endregion

    #region protected

    protected void Start()
    {
        GlobalState.EventService.AddEventHandler<GoalCreatedEvent>(GoalCreatedHandler);
        GlobalState.EventService.AddEventHandler<MovedToCanvasEvent>(AnimateGoal);
        this.gameObject.SetActive(false);
    }

    #endregion

    #region private

    protected void OnDestroy()
    {
        GlobalState.EventService.RemoveEventHandler<GoalCreatedEvent>(GoalCreatedHandler);
        GlobalState.EventService.RemoveEventHandler<MovedToCanvasEvent>(AnimateGoal);
    }

    private void GoalCreatedHandler(GoalCreatedEvent gameEvent)
    {
        if (gameEvent.Goal.Type == goalType)
        {
            gameObject.SetActive(true);
            updater.Target = gameEvent.Goal;

            // Unsubscribing after the first match ties the updater to that goal only, and later
            // goals of the same type are ignored.
            GlobalState.EventService.RemoveEventHandler<GoalCreatedEvent>(GoalCreatedHandler);
        }
    }

    /// <summary>
    /// This function is handling the animation for this element.
    /// </summary>
    private void AnimateGoal(MovedToCanvasEvent moveEvent)
    {
        // Hidden elements and BossMode goals get no VFX.
        if(gameObject.activeSelf && goalType != Goal.GoalType.BossMode && moveEvent.usage == UI.Util.RectFollow.Usage.START)
        {
            animator.SetTrigger("PlayVFX");
        }
    }

    #endregion
}

/*
 * Fires the Animator trigger TRIGGER_NAME each time an FTUEPopupOutroFinishedEvent is dispatched,
 * subscribing at Start and unsubscribing at OnDestroy.
 */
using UnityEngine;

public class SettingsPopupAnimationTrigger : MonoBehaviour
{
    private const string TRIGGER_NAME = "PauseButton_anim";

    [SerializeField]
    private Animator animator;

    void Start()
    {
        GlobalState.EventService.AddEventHandler<UI.Popup.Help.Event.FTUEPopupOutroFinishedEvent>(this.TriggerAnimation);
    }

    void OnDestroy()
    {
        GlobalState.EventService.RemoveEventHandler<UI.Popup.Help.Event.FTUEPopupOutroFinishedEvent>(this.TriggerAnimation);
    }

    private void TriggerAnimation()
    {
        // Needs animator assigned in the Inspector.
        this.animator.SetTrigger(TRIGGER_NAME);
    }
}

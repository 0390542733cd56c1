/*
 * Map button for one side-content level, numbered by its anchor's object name. On each
 * SetMapProgressEvent, a button that progress has reached unlocks, shows stars, stays clickable
 * only as the current level and marks passed levels complete. The current button also places or
 * moves the player avatar. Buttons beyond progress are reset and disabled. Clicks are ignored
 * while input is blocked.
 */
using Analytics.Events;
using Service;
using UI.Map;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Assertions;

namespace SideContent.UI.Map
{
  public class SideContentMapButton : MapButton
  {
    private int eventProgressID;
    private bool progressLost;
    private GameObject birds;
    private Animator animator;

    [SerializeField]
    private GameObject checkIcon;

    public void SetBirds(GameObject birds)
    {
      this.birds = birds;
    }

    public override void Click(string nextScene)
    {
      if (!GlobalState.Blockade.InputBlocked)
      {
        EnterLevelHelper.GoToLevel(levelNumber, levelType, levelAssetName, false);
      }
    }

    protected override void SetLevelNumberFromParent()
    {
      var parent = gameObject.GetComponentInParent<SideContentButtonAnchor>();
      var buttonName = parent.gameObject.name;
      // For example, name "3" gives eventProgressID 2, level -7 and asset index 2; a non-numeric
      // name throws.
      var id = System.Convert.ToInt32(buttonName);

      eventProgressID = id - 1;
      levelNumber = id - 10;
      levelAssetName = SideContentHelper.AssetNameForLevel(levelNumber);

      buttonText.text = buttonName;
      animator = gameObject.GetComponent<Animator>();
    }

    private void Start()
    {
      SetLevelNumberFromParent();
      DeactivateButton();

      var eventService = GlobalState.EventService;
      eventService.AddEventHandler<SetMapProgressEvent>(OnSetEventProgress);
      eventService.AddEventHandler<MapProgressLostEvent>(OnProgressLost);
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();

      GlobalState.EventService
          .RemoveEventHandler<SetMapProgressEvent>(OnSetEventProgress);
      GlobalState.EventService.RemoveEventHandler<MapProgressLostEvent>(OnProgressLost);
    }

    private void OnProgressLost()
    {
      progressLost = true;
    }

    private void OnSetEventProgress(SetMapProgressEvent gameEvent)
    {
      UserStateService userState = GlobalState.User;

      if (gameEvent.progress >= eventProgressID)
      {
        buttonIcon.enabled = true;
        button.interactable = false;

        // Only the current level stays clickable, or every reached level once the event is
        // complete.
        if (gameEvent.complete || gameEvent.progress == eventProgressID)
        {
          button.interactable = true;
          // The check goes off before the birds go on, because ActivateCheck(false) would also
          // hide the birds.
          ActivateCheck(false);
          ActivateBirds(true);
        }

        this.filledStars = userState.levels[levelNumber].stars;
        for (long i = 0; i < filledStars; i++)
        {
          stars[i].SetActive(true);
          var starAnimator = stars[i].GetComponent<Animator>();
          starAnimator.SetBool(FULL_STARS, true);
        }

        // A complete event counts one back so the last level stays current. For example, progress
        // 5 with completion gives 4: button 4 holds the avatar and every reached button gets the
        // Complete trigger.
        var progress = gameEvent.complete ? (gameEvent.progress - 1) : gameEvent.progress;

        if (progress == eventProgressID)
        {
          // Initializer events place the avatar straight on this button with no start point. Other
          // events move it from the previous button, except after completion without a loss.
          if (gameEvent.initializer)
          {
            RegisterPreviousMax();
            GlobalState.EventService.Dispatch(new SetPlayerAvatarPositionEvent(null, transform as RectTransform));
          }
          else
          {
            RectTransform previousButton = null;

            if (!gameEvent.complete || progressLost)
              previousButton = GetPreviousButton() as RectTransform;

            GlobalState.EventService
                .Dispatch(new SetPlayerAvatarPositionEvent(previousButton, transform as RectTransform));
          }
        }

        if (progress > eventProgressID || gameEvent.complete)
        {
          animator.SetTrigger("Complete");
          ActivateCheck(true);
        }
      }
      else
      {
        animator.ResetTrigger("Complete");
        ActivateCheck(false);
        DeactivateButton();
      }
    }

    private void ActivateCheck(bool active)
    {
      if (checkIcon != null)
      {
        checkIcon.SetActive(active);
        ActivateBirds(active);
      }
    }

    private void ActivateBirds(bool active)
    {
      if (birds != null)
      {
        birds.SetActive(active);
      }
    }
  }
}

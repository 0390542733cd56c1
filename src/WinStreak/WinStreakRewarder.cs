/*
 * Grants win-streak live-event rewards when a level starts. Round start spawns an intro object and
 * waits for the slideout queue to finish. If the streak has progress, it then blocks input and
 * passes the Reward enumerator to the intro controller, which steps through it. Each step shows a
 * reward's target transform before that reward is applied. Task progress and tutorial preload
 * switch the popup theme. Scene loading and destruction reset the per-level flags, the collected
 * power-up buttons and the event's previous progress.
 */
using System.Collections.Generic;
using Analytics.Events;
using FTUE;
using LiveEvents.Model;
using Registry;
using UnityEngine;
using WinStreak.Event;

namespace WinStreak
{
    /// <summary>
    /// As an Input blockade, adding itself to GlobalState.Blockade holds player input while the
    /// rewards play.
    /// </summary>
    public sealed class WinStreakRewarder : LiveEvents.LiveEventInitializer, Blockade
    {
        public const string EXTRA_MOVES = "extra_moves";

        [SerializeField]
        private string rainbowOverlay;

        [SerializeField]
        private BubbleDefinition rainbowDefinition;

        [SerializeField]
        private string themeFactory;

        [SerializeField]
        private GameObject rewardIntroPrefab;

        [SerializeField]
        private string powerUpRewardSound;

        [SerializeField]
        private string standardRewardSound;

        /// <summary>
        /// Created once per level in OnRoundStarted and destroyed in OnTransition.
        /// </summary>
        GameObject rewardIntro;

        /// <summary>
        /// While set, OnTaskProgress leaves the popup theme alone.
        /// </summary>
        bool tutorialPlaying = false;

        /// <summary>
        /// Keeps the intro to one per level. Tutorial preload also sets it, so tutorial levels get
        /// no intro.
        /// </summary>
        bool levelAlreadyLoaded = false;

        private System.Random randomizer = new System.Random();

        /// <summary>
        /// Buttons announced by PowerUpCreatedEvent in the current level; "power_up_fill" picks one
        /// at random.
        /// </summary>
        List<GameObject> powerUpButtons = new List<GameObject>();

        public BlockadeType BlockadeType
        {
            get { return BlockadeType.Input; }
        }

        /// <summary>
        /// Looked up from the live event service on every access; each handler returns early when
        /// it is null.
        /// </summary>
        public LiveEvents.LiveEvent CurrentEvent
        {
            get { return GlobalState.LiveEventService.GetWinStreak(); }
        }

        public override void Initialize(LiveEvents.LiveEvent liveEvent)
        {
            base.Initialize(liveEvent);

            global::Event.EventRegistry registry = GlobalState.EventService.Persistent;
            registry.AddEventHandler<RoundStartEvent>(OnRoundStarted);
            registry.AddEventHandler<TutorialPreloadEvent>(OnTutorialPreload);
            registry.AddEventHandler<PowerUpCreatedEvent>(OnPowerUpCreated);
            registry.AddEventHandler<TaskProgressEvent>(OnTaskProgress);
            GlobalState.SceneService.OnStartLoading += OnTransition;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            GlobalState.PopupService.RemoveTheme();
            Service.EventService eventService = GlobalState.EventService;
            eventService.RemoveEventHandler<RoundStartEvent>(OnRoundStarted);
            eventService.RemoveEventHandler<TutorialPreloadEvent>(OnTutorialPreload);
            eventService.RemoveEventHandler<PowerUpCreatedEvent>(OnPowerUpCreated);
            eventService.RemoveEventHandler<TaskProgressEvent>(OnTaskProgress);
            GlobalState.SceneService.OnStartLoading -= OnTransition;
            // Runs the transition reset last, so destruction clears the same state a scene load
            // does.
            OnTransition();
        }

        void OnTransition()
        {
            levelAlreadyLoaded = false;
            tutorialPlaying = false;
            powerUpButtons.Clear();
            if(CurrentEvent != null)
            {
                CurrentEvent.ResetPreviousProgress();
            }
            if(rewardIntro != null)
            {
                Destroy(rewardIntro);
            }
        }

        void OnTaskProgress(TaskProgressEvent gameEvent)
        {
            if(CurrentEvent == null) return;
            if (CurrentEvent.TaskID == gameEvent.TaskID && !tutorialPlaying && !SideContent.OpenSideContentMap.InMap())
            {
                // The theme stays on while either count is above zero. For example, Progress 0
                // with PreviousProgress 2 keeps it on.
                if (CurrentEvent.Progress > 0 || CurrentEvent.PreviousProgress > 0)
                {
                    if (themeFactory != null)
                    {
                        GlobalState.PopupService.SetTheme(themeFactory);
                    }
                }
                else
                {
                    GlobalState.PopupService.RemoveTheme();
                }
            }
        }

        void OnRoundStarted()
        {
            if(CurrentEvent == null) return;
            // Runs at most once per level, and never while the side-content map is open.
            if(!levelAlreadyLoaded && !SideContent.OpenSideContentMap.InMap())
            {
                if (CurrentEvent.Progress > 0 && themeFactory != null)
                {
                    GlobalState.PopupService.SetTheme(themeFactory);
                }
                levelAlreadyLoaded = true;
                // OnSlideoutComplete removes this handler first, so it fires once per
                // registration.
                GlobalState.EventService.AddEventHandler<Slideout.SlideoutQueueCompleteEvent>(OnSlideoutComplete);
                rewardIntro = Instantiate(rewardIntroPrefab);
                // Parented under the game view and centered at its local origin.
                rewardIntro.transform.parent = GlobalState.TransformService.Get(TransformUsage.GameView);
                rewardIntro.transform.localPosition = Vector3.zero;
            }
        }

        void OnTutorialPreload()
        {
            tutorialPlaying = true;
            levelAlreadyLoaded = true;
            GlobalState.PopupService.RemoveTheme();
        }

        void OnPowerUpCreated(PowerUpCreatedEvent gameEvent)
        {
            powerUpButtons.Add(gameEvent.button);
        }

        void OnSlideoutComplete()
        {
            GlobalState.EventService.RemoveEventHandler<Slideout.SlideoutQueueCompleteEvent>(OnSlideoutComplete);
			// With zero progress, input is not blocked, no reward is given, and the intro waits
			// for OnTransition to destroy it.
			if(LiveEvent.Progress > 0)
            {
                GlobalState.Blockade.Add(this);
                rewardIntro.GetComponent<WinStreakIntroController>().Initialize(Reward());
            }
        }

        /// <summary>
        /// Sets the thresholds to the current progress, then walks every completed threshold's
        /// rewards in order. Before applying each reward it yields that reward's target transform,
        /// so a reward only takes effect when the consumer advances past its yield. The blockade is
        /// removed only after the enumerator runs to the end.
        /// </summary>
        IEnumerator<Transform> Reward()
        {
			LiveEvent.SetThresholdToCurrentProgress();
            for (var i = 0; i < LiveEvent.Thresholds.Count; i++)
            {
                if (LiveEvent.IsThresholdComplete(i))
                {
                    foreach (ThresholdData.RewardInfo rewardInfo in LiveEvent.Thresholds[i].rewards)
                    {
                        if (rewardInfo.reward == "rainbows")
                        {
                            yield return GlobalState.TransformService.Get(TransformUsage.ShooterBubble);
                            PlaySound(standardRewardSound);
                            GlobalState.EventService.Dispatch(new ReplaceCurrentBubblesEvent(rainbowDefinition, rainbowOverlay, rewardInfo.amount, RainbowModifier));
                        }
                        else if (rewardInfo.reward == EXTRA_MOVES)
                        {
                            yield return GlobalState.TransformService.Get(TransformUsage.MoveCountDisplay);
                            PlaySound(standardRewardSound);
                            // The extra bubbles are added to the level's initial count and also
                            // tallied in wsExtraBubbles.
                            Level.levelState.AddInitialBubbles(rewardInfo.amount);
                            Level.levelState.wsExtraBubbles += rewardInfo.amount;
                        }
                        else if (rewardInfo.reward == "power_up_fill" && powerUpButtons.Count > 0)
                        {
                            // Next(count) returns an index from 0 to count - 1. With 3 buttons,
                            // that is 0, 1 or 2.
                            int buttonIndex = randomizer.Next(powerUpButtons.Count);
                            GameObject button = powerUpButtons[buttonIndex];
                            yield return button.transform;
                            PlaySound(powerUpRewardSound);
                            button.GetComponent<PowerUps.PowerUpButton>().RewardFill();
                        }
                        else
                        {
                            Debug.LogFormat("Winstreak: {0} doesn't make sense for a win streak reward", rewardInfo.reward);
                        }
                    }
                }
            }
            GlobalState.Blockade.Remove(this);
        }

        private void PlaySound(string soundName)
        {
            // The sound asset is loaded by name on every call.
            global::Sound.PlaySoundEvent.Dispatch(GlobalState.AssetService.LoadAsset<global::Sound.SoundDefinition>(soundName));
        }

        void RainbowModifier(GameObject bubble)
        {
            // Passed to ReplaceCurrentBubblesEvent, so each rainbow bubble it creates gets
            // BlockShotModifiers.
            bubble.AddComponent<BlockShotModifiers>();
        }
    }
}

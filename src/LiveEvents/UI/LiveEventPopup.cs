using LiveEvents.Model;
using Localization;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace LiveEvents.UI
{
    /// <summary>
    /// Base of the event popups: shows the config's event with the header and text for its state,
    /// its timer and, when the definition has one, its progress bar ("LiveEvents/Progress/" +
    /// progressPrefab). Continue plays on to the max level; both buttons then close the popup.
    /// </summary>
    public class LiveEventPopup : Popup
    {
        private const string PROGRESS_PATH = "LiveEvents/Progress/";

        [SerializeField] protected LocalizedText headerText;
        [SerializeField] protected LocalizedText bodyText;
        [SerializeField] protected LiveEventUITimer timer;
        [SerializeField] private RectTransform progressContainer;

        protected LiveEvent currentEvent;

        public override void Setup(PopupConfig config)
        {
            base.Setup(config);
            // A first-time popup and the event's popup share the close actions, so the first one
            // can end the event before this one shows; this popup then goes on the next frame.
            if (!GlobalState.LiveEventService.Events.TryGetValue((config as LiveEventPopupConfig).eventKey, out currentEvent))
            {
                FrameUtil.OnNextFrame(CloseWithNoCallbacks);
                return;
            }

            // The text comes first: a subclass may put its own timer in while setting it up.
            SetupText();
            timer.Setup(currentEvent);
            // The first view starts the event's time and sends its start analytics.
            currentEvent.SendViewedAnalytics();

            LiveEventDefinition definition = currentEvent.Definition;
            if (definition.showProgressBar && !string.IsNullOrEmpty(definition.progressPrefab))
            {
                GameObject prefab = GlobalState.AssetService.LoadAsset<GameObject>(PROGRESS_PATH + definition.progressPrefab);
                LiveEventProgressBar progressBar = (Instantiate(prefab, progressContainer, false) as GameObject).GetComponent<LiveEventProgressBar>();
                progressBar.Setup(currentEvent);
                SetupProgressBarColor(progressBar.progressBar);
            }
        }

        public virtual void SetupProgressBarColor(Image imageFill)
        {
        }

        /// <summary>
        /// The Continue button.
        /// </summary>
        public void Continue()
        {
            OnContinue();
            Affirmative();
        }

        /// <summary>
        /// The close button.
        /// </summary>
        public void Dismiss()
        {
            OnClose();
            Close();
        }

        protected virtual void SetupText()
        {
            LiveEventDefinition definition = currentEvent.Definition;
            if (currentEvent.Complete)
            {
                SetupTextAndHeader(definition.headers.complete, definition.translations.complete);
            }
            else if (currentEvent.TimeRemaining <= 0)
            {
                SetupTextAndHeader(definition.headers.fail, definition.translations.fail);
            }
            else
            {
                SetupTextAndHeader(definition.headers.progress, definition.translations.progress, currentEvent.Target);
            }
        }

        protected void SetupTextAndHeader(string headerKey, string textKey, params object[] args)
        {
            headerText.SetLocalizedText(headerKey);
            bodyText.SetLocalizedText(textKey, args);
        }

        protected virtual void OnContinue()
        {
            EnterLevelHelper.GoToMaxLevel();
        }

        protected virtual void OnClose()
        {
        }
    }
}

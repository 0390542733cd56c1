/*
 * A live event popup for pop-bubble events. Its text setup loads a modifier asset named by the
 * event definition and hands this popup to it. It then picks the complete, failed or progress
 * header and body, filling in a character name and a translated color from the first restriction,
 * plus the target while in progress. The modifier also styles the progress bar, and public setters
 * let other code set the timer, the title outline and the header color. Continue reaches the base
 * class only outside the side content map.
 */
using System.Collections.Generic;
using LiveEvents.Model;
using Questing.Restrictions;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace LiveEvents.UI
{
    public class PopBubbleEventPopup : LiveEventPopup
    {
        protected PopBubblesEventModifier modifier;

        public Transform headerContainer;
        public Transform glowContainer;
        public Transform timerContainer;

        private static Dictionary<string, int> bgd;

        /// <summary>
        /// Requires SetupText to have run first, since the modifier is only assigned there.
        /// </summary>
        public override void SetupProgressBarColor(Image imageFill)
        {
            modifier.SetupProgressBarColor(imageFill);
        }

        protected override void SetupText()
        {
            LiveEventDefinition liveEventDefinition = currentEvent.Definition;

            modifier = GlobalState.AssetService.LoadAsset<PopBubblesEventModifier>("LiveEvents/PopupModifiers/" + currentEvent.Definition.popupModifier);
            modifier.Setup(this);

            // Completion is checked before expiry, so a completed event shows the complete text
            // even when no time is left.
            if (currentEvent.Complete)
            {
                SetupTextAndHeader(liveEventDefinition.headers.complete, liveEventDefinition.translations.complete, GetCharacterName(liveEventDefinition.restrictions[0]), GetColor(liveEventDefinition.restrictions[0]));
            }
            else if (currentEvent.TimeRemaining <= 0)
            {
                SetupTextAndHeader(liveEventDefinition.headers.fail, liveEventDefinition.translations.fail, GetCharacterName(liveEventDefinition.restrictions[0]));
            }
            else
            {
                SetupTextAndHeader(liveEventDefinition.headers.progress, liveEventDefinition.translations.progress,
                    GetCharacterName(liveEventDefinition.restrictions[0]), currentEvent.Target, GetColor(liveEventDefinition.restrictions[0]));
            }
        }

        /// <summary>
        /// The restriction type string selects a restriction definition, and that definition's
        /// translation key gives the text that is shown.
        /// </summary>
        protected string GetColor(string color)
        {
            QuestRestrictionFactory restrictionFactory = GlobalState.QuestService.RestrictionFactory;
            QuestRestrictionDefinition restriction = restrictionFactory.GetDefinitionByType(color);

            return GlobalState.TranslationService.GetTranslationForKey(restriction.TranslationKey);
        }

        private string GetCharacterName(string color)
        {
            QuestRestrictionFactory restrictionFactory = GlobalState.QuestService.RestrictionFactory;
            QuestRestrictionDefinition restrictionDefinition = restrictionFactory.GetDefinitionByType(color);

            string name = string.Empty;
            // Maps a color to a translated character name; any other value gives an empty string.
            // Blue and yellow map to the same translation key.
            switch (color)
            {
                case "blue":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_lucy");
                    break;
                case "red":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_charlie");
                    break;
                case "green":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_peppermint");
                    break;
                case "yellow":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_lucy");
                    break;
                case "pink":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_sally");
                    break;
                case "purple":
                    name = GlobalState.TranslationService.GetTranslationForKey("peanuts_pigpen");
                    break;
            }

            return name;
        }

        public void SetTimer(LiveEventUITimer timer)
        {
            this.timer = timer;
        }

        public void SetTitleOutline(Color color)
        {
            headerText.GetComponent<Outline>().effectColor = color;
        }

        public void SetHeaderColor(Color color)
        {
            headerContainer.GetComponent<Image>().color = color;
        }

        protected override void OnContinue()
        {
            // Inside the side content map, continuing does nothing.
            if (!SideContent.OpenSideContentMap.InMap())
            {
                base.OnContinue();
            }
        }
    }
}

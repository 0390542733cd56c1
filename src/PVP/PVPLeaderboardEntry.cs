/*
 * Fills one leaderboard row from the entry at an index in the PVP service's Positions list. It
 * sets the name, ordinal and portrait, and sizes a progress bar against the leader at index 0.
 * Style gets the 1-based rank and whether the row is the local player. The player's own row shows
 * their max level under a localized "you" label. Other rows show the size of their progress
 * difference, using the ahead or behind text.
 */
using System;
using UI.Map;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace PVP
{
    public class PVPLeaderboardEntry : PVPEntryStyler
    {
        [SerializeField] private Text userName;
        [SerializeField] private Text progressText;
        [SerializeField] private Text ordinalPosition;
        [SerializeField] private Image progressBar;
        [SerializeField] private Transform progressIndicator;
        [SerializeField] private Image portrait;
        
        [SerializeField] string aheadLocalizationKey;
        [SerializeField] string behindLocalizationKey;
        [SerializeField] string levelLocalizationKey;
        [SerializeField] string youLocalizationKey;
        
        public void Initialize(int position)
        {
            var translation = GlobalState.TranslationService;
            var pvp = GlobalState.PVPService;
            
            User user = pvp.Positions[position];
            User leader = pvp.Positions[0];
            
            Style(position + 1, user == pvp.User);
            
            userName.text = user.display.name;
            ordinalPosition.text = user.OrdinalPosition;
            // Max with 1 keeps a leader with zero progress from causing a division by zero.
            progressBar.fillAmount = user.Progress / Mathf.Max(1, leader.Progress);
            portrait.sprite = pvp.GetPVPPortrait(user);
            
            // The indicator is moved to the filled edge of the bar, so this must run after
            // fillAmount is set.
            float width = progressBar.rectTransform.rect.width * progressBar.fillAmount;
            progressIndicator.localPosition = new Vector3(width, progressIndicator.localPosition.y);
            
            if (user == pvp.User)
            {
                string localizedString = translation.GetTranslationForKey(levelLocalizationKey);
                progressText.text = string.Format(localizedString, GlobalState.User.maxLevel);
                userName.text = translation.GetTranslationForKey(youLocalizationKey);
            }
            else
            {
                // A difference of zero uses the ahead key; only a negative difference counts as
                // behind.
                string translationKey = user.ProgressDifference < 0 ? behindLocalizationKey : aheadLocalizationKey;
                string localizedString = translation.GetTranslationForKey(translationKey);
                // Math.Abs drops the sign, because the chosen key already says the direction.
                progressText.text = string.Format(localizedString, Math.Abs(user.ProgressDifference));
            }
        }
    }
}

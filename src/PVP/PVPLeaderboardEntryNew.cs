/*
 * Fills one leaderboard row from the entry at an index in the PVP service's Positions list, styled
 * by 1-based rank like PVPLeaderboardEntry. It shows a coloured arrow instead of a progress bar.
 * It also hands this position's final reward, if it has one, to a child PVPRewardEntryNew.
 * Initialize stores the service and index in fields first, because SetRewards reads them
 * afterwards. The reward lookup uses the same 0-based index as Positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Map;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace PVP
{
    public class PVPLeaderboardEntryNew : PVPEntryStyler
    {
        [SerializeField] private Text userName;
        [SerializeField] private Text progressText;
        [SerializeField] private Text ordinalPosition;
        [SerializeField] private Image portrait;
        [SerializeField] private Graphic arrow;
        [SerializeField] private Color aheadColor;
        [SerializeField] private Color behindColor;
        [SerializeField] private List<PVPRewardTableBuilder.RewardIcon> rewardIcons;
        
        [SerializeField] string levelLocalizationKey;
        [SerializeField] string levelsLocalizationKey;
        [SerializeField] string youLocalizationKey;
        
        private Service.PVPService pvp;
        /// <summary>
        /// The 0-based index into Positions, kept so that SetRewards can find this row's reward
        /// under the same key.
        /// </summary>
        private int currentPosition;
        
        public void Initialize(int position, Dictionary<int, FinalRewardInfo> userRewards)
        {
            pvp = GlobalState.PVPService;
            currentPosition = position;
            
            var translation = GlobalState.TranslationService;
            
            User user = pvp.Positions[currentPosition];
            User leader = pvp.Positions[0];
            
            Style(currentPosition + 1, user == pvp.User);
            
            userName.text = user.display.name;
            ordinalPosition.text = user.OrdinalPosition;
            portrait.sprite = pvp.GetPVPPortrait(user);
            
            // The local player gets the max-level text and no arrow. Every other user gets an
            // arrow and their level gap.
            if (user == pvp.User)
            {
                string localizedString = translation.GetTranslationForKey(levelLocalizationKey);
                progressText.text = string.Format(localizedString, GlobalState.User.maxLevel);
                userName.text = translation.GetTranslationForKey(youLocalizationKey);
                arrow.gameObject.SetActive(false);
            }
            else
            {
                if (user.ProgressDifference < 0)
                {
                    arrow.color = behindColor;
                    // Rotate turns the arrow relative to its current rotation, so 180 degrees
                    // points it the opposite way to mark a user behind.
                    arrow.transform.Rotate(0, 0, 180, Space.Self);
                }
                else
                {
                    arrow.color = aheadColor;
                    // A zero rotation leaves the arrow as it is, facing the ahead direction.
                    arrow.transform.Rotate(0, 0, 0, Space.Self);
                }
                
                arrow.gameObject.SetActive(true);

                string localizedString = translation.GetTranslationForKey(levelsLocalizationKey);
                // Both directions share one text; the sign is dropped and the arrow alone shows
                // the direction.
                progressText.text = string.Format(localizedString, Math.Abs(user.ProgressDifference));
            }
            
            SetRewards(userRewards);
        }

        private void SetRewards(Dictionary<int, FinalRewardInfo> userRewards)
        { 
            // ToDictionary throws if two inspector entries share the same reward string.
            var rewardIconsDict = rewardIcons.ToDictionary(rewardIcon => rewardIcon.reward, rewardIcon => rewardIcon.icon);

            FinalRewardInfo rewardInfo;
            userRewards.TryGetValue(currentPosition, out rewardInfo);
            // A position with no entry, or a null one, gets no reward, and the reward entry is
            // left unfilled.
            if (rewardInfo != null)
            {
                // This takes the first PVPRewardEntryNew found on this object or its children.
                var rewardEntryNew = gameObject.GetComponentInChildren<PVPRewardEntryNew>();
                rewardEntryNew.Initialize(rewardInfo, rewardIconsDict);
            }
        }
    }
}

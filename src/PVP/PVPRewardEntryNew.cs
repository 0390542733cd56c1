/*
 * Creates an icon with an "x" amount label for each reward in a FinalRewardInfo, taking each
 * sprite from the type-to-sprite bindings. It sets no position text and applies no styling.
 * PVPLeaderboardEntryNew uses it for the reward at a row's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace PVP
{
    public class PVPRewardEntryNew : PVPEntryStyler
    {
        [SerializeField] private GameObject rewardIconPrefab;
        [SerializeField] private Transform rewardIconContainer;

        public void Initialize(FinalRewardInfo rewardInfo, Dictionary<string, Sprite> rewardIconBindings)
        {
            foreach (RewardInfo.Reward reward in rewardInfo.rewards)
            {
                GameObject rewardIcon = Instantiate(rewardIconPrefab, rewardIconContainer, false) as GameObject;
                
                var amount = rewardIcon.GetComponentInChildren<Text>();
                amount.text = "x" + reward.amount;

                var icon = rewardIcon.GetComponentInChildren<Image>();
                // A reward type missing from the bindings throws KeyNotFoundException.
                icon.sprite = rewardIconBindings[reward.type];
            }
        }

        private static string GetOrdinal(long position)
        {
            return LocalizedStringHelper.GetLocalizedOrdinal(position);
        }
    }
}

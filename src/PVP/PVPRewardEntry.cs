/*
 * Builds one rewards-table row for a rank range. It shows the range as localized ordinals and
 * creates an icon with an amount for each reward, looking up sprites by reward type string. The
 * row is styled with the 1-based rank where the range starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace PVP
{
    public class PVPRewardEntry : PVPEntryStyler
    {
        [SerializeField] private Text positionText;
        [SerializeField] private string ordinalSeparator;
        [SerializeField] private GameObject rewardIconPrefab;
        [SerializeField] private Transform rewardIconContainer;

        public void Initialize(FinalRewardInfo rewardInfo, Dictionary<string, Sprite> rewardIconBindings)
        {
            Style(rewardInfo.from + 1, false);
            
            string second = string.Empty;
            
            string first = GetOrdinal(rewardInfo.from + 1);
            // Example: from 0 to 3 shows the ordinals of 1 and 3 joined by the separator. A gap of
            // 1 or less shows only the first ordinal.
            if (rewardInfo.to - rewardInfo.from > 1)
            {
                second = ordinalSeparator + GetOrdinal(rewardInfo.to);
            }
            
            positionText.text = first + second;

            foreach (RewardInfo.Reward reward in rewardInfo.rewards)
            {
                GameObject rewardIcon = Instantiate(rewardIconPrefab, rewardIconContainer, false) as GameObject;
                
                // GetComponentInChildren returns the first Text, and below the first Image, on the
                // instance or its children, so the prefab should hold one of each.
                var amount = rewardIcon.GetComponentInChildren<Text>();
                amount.text = "x" + reward.amount;

                var icon = rewardIcon.GetComponentInChildren<Image>();
                // The indexer throws KeyNotFoundException if a reward type has no sprite binding.
                icon.sprite = rewardIconBindings[reward.type];
            }
        }

        private static string GetOrdinal(long position)
        {
            return LocalizedStringHelper.GetLocalizedOrdinal(position);
        }
    }
}

/*
 * At Start, creates one PVPRewardEntry row under the content transform for each final reward of
 * the current PVP event. Every row shares a type-to-sprite dictionary built from the inspector
 * list. Each entry prefab must carry a PVPRewardEntry component.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PVP
{
    public class PVPRewardTableBuilder : MonoBehaviour
    {
        [SerializeField] private List<RewardIcon> rewardIcons;
        [SerializeField] private GameObject entryPrefab;
        [SerializeField] private Transform contentTransform;

        public void Start()
        {
            var pvp = GlobalState.PVPService;
            // Duplicate reward strings in the inspector list make ToDictionary throw.
            var rewardIconsDict = rewardIcons.ToDictionary(rewardIcon => rewardIcon.reward,
                rewardIcon => rewardIcon.icon);
            
            foreach (FinalRewardInfo rewardInfo in pvp.Event.finalRewards)
            {
                GameObject rewardEntry = Instantiate(entryPrefab, contentTransform, false) as GameObject;
                var rewardEntryPVP = rewardEntry.GetComponent<PVPRewardEntry>();
                rewardEntryPVP.Initialize(rewardInfo, rewardIconsDict);
            }
        }
        
        /// <summary>
        /// Inspector pair that binds a reward type string to its icon sprite;
        /// PVPLeaderboardEntryNew uses the same type.
        /// </summary>
        [System.Serializable]
        public class RewardIcon
        {
            public string reward;
            public Sprite icon;
        }
    }
}

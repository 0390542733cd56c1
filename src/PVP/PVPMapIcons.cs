/*
 * Decorates one map level node, whose level is parsed from its parent's name. It adds portraits of
 * users whose progress difference matches the node's offset from the player's max level. It also
 * adds a reward icon when an open intermediate reward falls on this node. If PVP is not enabled
 * yet, setup waits for GroupAssignedEvent. Claim events then hide the decorations: an intermediate
 * claim hides only a reward icon flagged for hiding, and a final claim hides everything and drops
 * both handlers.
 */
using System;
using UnityEngine;

namespace PVP
{
    public class PVPMapIcons : MonoBehaviour
    {
        [SerializeField] private GameObject portraitContainerIcon;
        [SerializeField] private Transform portraitContainerIconContainer;
        [SerializeField] private GameObject portraitPrefab;
        [SerializeField] private Transform portraitContainer;
        [SerializeField] private GameObject rewardPrefab;
        [SerializeField] private Transform rewardAnchor;

        /// <summary>
        /// Set when this node's reward icon is for a reward whose score equals the player's current
        /// progress, so that an intermediate claim hides it.
        /// </summary>
        private bool hideOnIntermediateClaim = false;

        private void Start()
        {
            if (GlobalState.PVPService.Enabled)
            {
                ShowIcons();
            }
            else
            {
                GlobalState.EventService.AddEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            }
        }

        private void OnGroupAssigned()
        {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            ShowIcons();
        }
        
        private void ShowIcons()
        {
            GlobalState.EventService.AddEventHandler<ClaimedIntermediateRewardEvent>(PossiblyHideRewardIcon);
            GlobalState.EventService.AddEventHandler<ClaimedFinalRewardEvent>(HideIcons);
            
            Service.PVPService pvpService = GlobalState.PVPService;
            long maxLevel = GlobalState.User.maxLevel;
            // Convert.ToInt32 throws if the parent's name is not a number.
            int currentLevel = Convert.ToInt32(transform.parent.name);
            
            // Example: on node 12 with max level 10 the offset is 2, so users with a
            // ProgressDifference of 2 are shown here.
            long progressDifference = currentLevel - maxLevel;
            var positions = pvpService.Positions;
            bool foundWorthyUser = false;
            
            // The list is walked from its last entry to its first, so portraits are created in
            // reverse list order.
            for (int i = positions.Count - 1; i >= 0; i--)
            {
                if (positions[i].ProgressDifference == progressDifference)
                {
                    foundWorthyUser = true;
                    GameObject prefab = Instantiate(portraitPrefab, portraitContainer, false) as GameObject;
                    PVPPosition position = prefab.GetComponent<PVPPosition>();
                    position.Initialize(positions[i]);
                }
            }

            // The container icon is added once, however many portraits matched.
            if (foundWorthyUser)
            {
                Instantiate(portraitContainerIcon, portraitContainerIconContainer, false);
            }

            if (pvpService.TimeRemaining > 0)
            {
                long maxProgress = GlobalState.PVPService.User.Progress;
            
                foreach (IntermediateReward intermediateReward in pvpService.Event.intermediateRewards)
                {
                    // Example: a reward scored 25 with player progress 22 gives 3. With max level
                    // 40, the icon lands on node 43.
                    long scoreDifference = intermediateReward.score - maxProgress;
                    bool gettingRewardNow = scoreDifference == 0;
                    bool passedReward = scoreDifference > 0;
                
                    // A reward exactly at the player's progress shows only while the service
                    // reports intermediate rewards. One still ahead always shows.
                    if ((gettingRewardNow && pvpService.HasIntermediateRewards) || passedReward)
                    {
                        if (maxLevel + scoreDifference == currentLevel)
                        {
                            // If several rewards fall on this node, the flag reflects the last one
                            // placed.
                            hideOnIntermediateClaim = gettingRewardNow;
                            Instantiate(rewardPrefab, rewardAnchor, false);
                        }
                    }
                }
            }
        }

        private void HideIcons()
        {
            HideRewardIcon();
            GlobalState.EventService.RemoveEventHandler<ClaimedFinalRewardEvent>(HideIcons);
            portraitContainer.gameObject.SetActive(false);
            portraitContainerIconContainer.gameObject.SetActive(false);
        }

        private void HideRewardIcon()
        {
            GlobalState.EventService.RemoveEventHandler<ClaimedIntermediateRewardEvent>(PossiblyHideRewardIcon);
            rewardAnchor.gameObject.SetActive(false);
        }

        private void PossiblyHideRewardIcon()
        {
            if (hideOnIntermediateClaim)
            {
                HideRewardIcon();
            }
        }

        /// <summary>
        /// Removing the handlers keeps a destroyed node from being called if the group is assigned
        /// or a reward is claimed later.
        /// </summary>
        private void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<GroupAssignedEvent>(OnGroupAssigned);
            GlobalState.EventService.RemoveEventHandler<ClaimedIntermediateRewardEvent>(PossiblyHideRewardIcon);
            GlobalState.EventService.RemoveEventHandler<ClaimedFinalRewardEvent>(HideIcons);
        }
    }
}

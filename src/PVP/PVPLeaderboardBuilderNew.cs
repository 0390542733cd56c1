/*
 * Builds the PVP leaderboard in one of two styles chosen by the pvpBindRewards flag: plain
 * entries, or entries that also receive a rank-to-reward map built from the event's final reward
 * ranges. It hides the close button once no time remains, shows the rewards button only for the
 * plain style, and scrolls the content when the player is below third.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PVP
{
	public class PVPLeaderboardBuilderNew : MonoBehaviour
	{
		private const int ENTRY_SIZE = 160;
		private const int OFFSET_BASE = 100;
		private const int CONTENT_CAPACITY = 4;

		[SerializeField]
		private GameObject entryPrefab;
        
        [SerializeField]
        private GameObject newEntryPrefab;

        [SerializeField]
        private GameObject rewardsButton;

		[SerializeField]
		private Transform contentTransform;
        
        [SerializeField]
        private GameObject closeButton;

        public void Start()
        {
            if (GlobalState.PVPService.TimeRemaining <= 0 && closeButton != null) closeButton.SetActive(false);
            for ( int i = 0, userCount = GlobalState.PVPService.Positions.Count; i < userCount; i++ )
            {
                if (!Util.SingletonBehaviour<GlobalState>.Instance.Config.abtest.pvpBindRewards)
                {
                    GameObject gameObject = Instantiate(entryPrefab, contentTransform, false) as GameObject;
                    PVPLeaderboardEntry entry = gameObject.GetComponent<PVPLeaderboardEntry>();
                    entry.Initialize(i);
                }
                else
                {
                    // The map is rebuilt for every entry. Each range covers from inclusive to to
                    // exclusive, so from 0 to 3 adds keys 0, 1 and 2. Dictionary.Add throws if two
                    // ranges overlap.
                    Dictionary<int, PVP.FinalRewardInfo> rewards = new Dictionary<int, PVP.FinalRewardInfo>();
                    foreach (PVP.FinalRewardInfo rewardInfo in GlobalState.PVPService.Event.finalRewards)
                    {
                        long rankFrom = rewardInfo.from;
                        for (int j = 0; j < (rewardInfo.to - rewardInfo.from); j++)
                        {
                            rewards.Add((int) rankFrom + j, rewardInfo);
                        }
                    }

                    GameObject gameObject = Instantiate(newEntryPrefab, contentTransform, false) as GameObject;
                    PVPLeaderboardEntryNew entry = gameObject.GetComponent<PVPLeaderboardEntryNew>();
                    entry.Initialize(i, rewards);
                }
            }

            // Reward details show inside the entries in the bound style, so the separate button
            // appears only for plain entries.
            rewardsButton.SetActive(!Util.SingletonBehaviour<GlobalState>.Instance.Config.abtest.pvpBindRewards);

            if (GlobalState.PVPService.User.Position > 3)
			{
				// For example, position 4 gives 100 + (4 - 4 + 1) * 160 = 260, which is added to
				// the content's local y.
				long contentOffset = OFFSET_BASE + ( GlobalState.PVPService.User.Position - CONTENT_CAPACITY + 1 ) * ENTRY_SIZE;
				contentTransform.localPosition = new Vector3(contentTransform.localPosition.x, contentTransform.localPosition.y + contentOffset);
			}
		}
	}
}

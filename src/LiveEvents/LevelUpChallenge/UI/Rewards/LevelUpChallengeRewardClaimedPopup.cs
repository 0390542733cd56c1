/*
 * Setup reads a RewardPopupConfig, adds one item per reward and activates the chest object at the
 * threshold index. Affirmative removes any PreLevel popup. If a tutorial exists for the user's max
 * level, it makes that tutorial active and dispatches its show event before the base handling.
 */
using System.Collections.Generic;
using UI.Popup;
using UnityEngine;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
	public class LevelUpChallengeRewardClaimedPopup : Popup
	{
		[SerializeField] private RectTransform rewardItemsContainer;
		[SerializeField] private List<GameObject> thresholdsChests;

		public override void Setup (PopupConfig config)
		{
			base.Setup (config);
			RewardPopupConfig rewardsConfig = (config as RewardPopupConfig);

			foreach (var reward in rewardsConfig.rewards)
			{
				LiveEvents.UI.PopupReward.CreateItem( rewardItemsContainer, reward.reward, reward.amount );
			}

			// The threshold is not clamped here, so it must be below the number of chest entries.
			GameObject goThreshold = thresholdsChests[ rewardsConfig.threshold ];
			if( goThreshold != null )
			{
				goThreshold.SetActive( true );
			}
		}

		public override void Affirmative ()
		{
			GlobalState.PopupService.RemovePopupByType(PopupType.PreLevel);

			FTUE.TutorialConfig.TutorialData tutorial = GlobalState.TutorialService.ExistsTutorialInMap(GlobalState.User.maxLevel);

			if (tutorial != null)
			{
				GlobalState.TutorialService.ActiveID = tutorial.id;
				GlobalState.EventService.Dispatch(new FTUE.ShowTutorialEvent(tutorial.id, tutorial.disableLoadingOverlay));
			}
				
			base.Affirmative ();
		}
	}
}

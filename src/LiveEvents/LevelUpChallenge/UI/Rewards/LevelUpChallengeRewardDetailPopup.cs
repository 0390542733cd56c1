/*
 * Detail popup for one threshold. Setup first looks up the live event of quest type Win, then runs
 * base Setup and starts the timer with that event. It then picks a header sprite for the threshold
 * and adds one item per configured reward.
 */
using System.Collections.Generic;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
	[DefaultPopupType(PopupType.LevelUpChallengeRewardDetail)]
	public class LevelUpChallengeRewardDetailPopupConfig : PopupConfig
	{
		public int threshold;
		public LiveEvents.Model.ThresholdData.RewardInfo[] rewards;
	}

	public class LevelUpChallengeRewardDetailPopup : Popup
	{

		[SerializeField] private Image headerImage;
		[SerializeField] private List<Sprite> headerImageSpriteList;
		[SerializeField] private RectTransform rewardItemsContainer;
		[SerializeField] private LiveEvents.UI.LiveEventUITimer timer;

		protected LiveEvent currentEvent;

		public override void Setup (PopupConfig config)
		{
			currentEvent = GlobalState.LiveEventService.GetEventByType( Questing.QuestType.Win );
			base.Setup (config);
			timer.Setup( currentEvent );
			LevelUpChallengeRewardDetailPopupConfig conf = config as LevelUpChallengeRewardDetailPopupConfig;
			CreateHeaderImage( conf.threshold );
			// rewards are already in the proper order
			foreach( var reward in conf.rewards )
			{
				LiveEvents.UI.PopupReward.CreateItem( rewardItemsContainer, reward.reward, reward.amount );
			}
		}

		private void CreateHeaderImage( int threshold )
		{
			// Thresholds beyond the sprite list fall back to the last sprite. For example, with 3
			// sprites, threshold 5 becomes index 2.
			if( threshold >= headerImageSpriteList.Count )
			{
				// set to maximum available definition if there are not enough defined in the asset
				threshold = headerImageSpriteList.Count - 1;
			}
			headerImage.sprite = headerImageSpriteList[ threshold ];
		}
	}
}

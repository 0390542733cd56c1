/*
 * Claim popup for the level-up challenge. Setup copies the threshold, text key and rewards from
 * its config and passes the threshold to the chest container. When the container reports the chest
 * open, the popup queues the claimed popup with the stored rewards, closes itself and sends the
 * player to the max level.
 */
using LiveEvents.Model;
using UI.Popup;
using UnityEngine;

namespace LiveEvents.LevelUpChallenge.UI.Rewards
{
	[DefaultPopupType(PopupType.LevelUpChallengeRewardClaim)]
	public class LevelUpChallengeRewardClaimPopupConfig : PopupConfig
	{
		public int threshold;
		public string rewardTextKey;
		public ThresholdData.RewardInfo[] rewards;
	}

	public class LevelUpChallengeRewardClaimPopup : Popup
	{
		[SerializeField] private LevelUpChallengeRewardChestContainer chestContainer;

		private int threshold;
		private string rewardTextKey;
		private ThresholdData.RewardInfo[] rewards;

		public override void Setup (PopupConfig config)
		{
			base.Setup (config);

			LevelUpChallengeRewardClaimPopupConfig conf = config as LevelUpChallengeRewardClaimPopupConfig;
			threshold = conf.threshold;
			rewardTextKey = conf.rewardTextKey;
			rewards = conf.rewards;

			chestContainer.Setup( this, threshold );
		}

		public void OnChestOpen( int threshold )
		{
			GlobalState.PopupService.Enqueue( new RewardPopupConfig(){ Type = PopupType.LevelUpChallengeRewardClaimed, rewards = rewards, threshold = threshold } );
			Close();
			EnterLevelHelper.GoToMaxLevel();
		}

		public override void Display ()
		{
			base.Display ();
			// Dropping the Close handler after base Display stops the Android back button from
			// dismissing this popup.
			GlobalState.EventService.RemoveEventHandler<Android.AndroidBackButtonEvent>(Close);
		}
	}
}

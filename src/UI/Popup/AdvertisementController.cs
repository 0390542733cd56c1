/*
 * Runs a rewarded ad offer on a popup. Start picks the config for the reward type, with side
 * content maps using their own, draws a random reward and shows the button only if the ad service
 * reports the placement available under the PlayerIsEligible test. ShowAdvertisement hides the
 * button and dispatches a display event. Its failure shows the button again; its success calls
 * AdvertisementCallback, which closes the popup for out-of-lives ads and otherwise records the ad
 * time. Subclasses override eligibility, the level lookup and the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityCore.Math.Randomization;
using Advertisements;
using Advertisements.Events;
using Rewards;
using Localization;
using Model.Boosters;

namespace UI.Popup
{
	using Util = global::Util;

	/// <summary>
	/// Controls the flow of setting rewards and how they are determined
	/// </summary>
	public class AdvertisementController : MonoBehaviour
	{
		protected string placementName;

		[SerializeField]
		protected AdRewardConfig rewardType;

		[SerializeField]
		protected GameObject button;

		[SerializeField]
		protected Image boosterIcon;

		[SerializeField]
		protected string boosterFactoryName;

		[SerializeField]
		protected BoosterFactory boosterFactory;

		[SerializeField]
		protected GameObject closeButton;

		[SerializeField]
		private LocalizedText quantityText;

		/// <summary>
		/// The selected reward.
		/// </summary>
		protected RewardData rewardData;

		/// <summary>
		/// The config.
		/// </summary>
		protected GameConfig.AdvertisementConfig.AdvertisementConfigDefinition config;

		public void ShowAdvertisement()
		{
			button.SetActive(false);
			// The button stays hidden while the request is out; only OnFailure shows it again.
			GlobalState.EventService.Dispatch(new DisplayAdvertisementEvent(
				placementName,
				new AdvertisementRequest
				{
					OnFailure = () => button.SetActive(true),
					OnSuccess = AdvertisementCallback,
					Reward = rewardData
				}));
		}

		protected virtual void AdvertisementCallback()
		{
			if(rewardType == AdRewardConfig.OutOfLives)
			{
				CloseOpenPopup();
			}
			else
			{
				UpdateCooldownTimestamp();	
			}
		}

		protected List<GameConfig.AdvertisementConfig.AdvertisementConfigDefinition> GetConfigs()
		{
            // The list order fixes the indexes used in Start: 0 to 2 hold the regular configs and
            // 3 to 5 the side content ones.
            return new List<GameConfig.AdvertisementConfig.AdvertisementConfigDefinition>() 
            { 
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.preLevel,
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.outOfMoves,
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.outOfHearts,
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.outOfMovesSideContent,
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.preLevelSideContent,
                Util.SingletonBehaviour<GlobalState>.Instance.Config.advertisements.outOfHeartsSideContent
            };
        }

		protected virtual void Start()
		{
			// side content maps use their own configs
			if (rewardType == AdRewardConfig.OutOfLives && SideContent.OpenSideContentMap.InMap())
			{
				config = GetConfigs()[5];
			}
			else if (rewardType == AdRewardConfig.PreLevel && SideContent.OpenSideContentMap.InMap())
			{
				config = GetConfigs()[4];
			}
			else if (rewardType == AdRewardConfig.OutOfMoves && SideContent.OpenSideContentMap.InMap())
			{
				config = GetConfigs()[3];
			}
			else
			{
				// Outside side content maps the enum's integer value is the list index, so it
				// picks from the first three entries in the order above.
				config = GetConfigs()[(int)rewardType];
			}

			placementName = config.PlacementName;

			// select a reward
			rewardData = RandomizationHelper.Select(config.rewards);

			// determine availability
			var advertisementService = Util.SingletonBehaviour<GlobalState>.Instance.Services.Get<AdvertisementService>();
			// Eligibility is passed as a delegate, so the service decides when to run the random
			// test.
			bool showButton = advertisementService.CheckAvailability(placementName, PlayerIsEligible);
            button.SetActive(showButton);

			if(showButton)
			{
				if(quantityText != null)
				{
					// A quantity of 3 shows "+3".
					quantityText.text = "+" + rewardData.quantity;
				}
				
				SetIconSprite();
				advertisementService.ShowPlacement(placementName);
			}
		}

		protected virtual bool PlayerIsEligible()
		{
			int levelOffset = 10;
			Service.UserStateService user = GlobalState.User;

			// Get probability depending if the player have Paid
            float payerProbability = user.hasPaid > 0 ? config.payerProbability : config.nonPayerProbability; 
			
			bool requiredLevel;
			if (SideContent.OpenSideContentMap.InMap()
				&& (rewardType == AdRewardConfig.OutOfMoves || rewardType == AdRewardConfig.OutOfLives))
			{
				// On side content maps the current level number plus 10 is compared with the
				// unlock level, so level 5 meets a minLevelUnlocked of 15. Elsewhere the user's
				// max level is compared instead.
				requiredLevel = (GetLevelNumber() + levelOffset >= config.minLevelUnlocked);
			}
			else
			{
				requiredLevel = (user.maxLevel >= config.minLevelUnlocked);
			}
			// Config probabilities are percentages, so 25 becomes 0.25 before the random test.
			bool probability = RandomizationHelper.Test(payerProbability / 100f);

			// A fresh random draw happens on each call, so repeated checks can give different
			// answers.
			return config.active && requiredLevel && probability;
		}

		protected void CloseOpenPopup()
		{
			Popup popup = gameObject.GetComponent<Popup>();
			if (popup != null)
			{
				// The popup closes without callbacks, and the ad time is then recorded as for the
				// other reward types.
				popup.CloseWithNoCallbacks();
			}

			UpdateCooldownTimestamp();
		}

		protected virtual int GetLevelNumber()
		{
			return Level.levelState.levelNumber;
		}

		private void SetIconSprite()
		{
			if (boosterIcon != null && boosterFactoryName != null)
			{
				// I am intentionally not using the boosterFactoryName here since it seems pretty upically named
				BoosterDefinition definition = boosterFactory.GetDefinition(rewardData.name);

				// Just in case we use a reward type that does not exist in the BoosterFactory definitions
				if (definition != null && definition.Icon != null)
				{
					boosterIcon.sprite = definition.Icon;
				}
			}
		}

		private static void UpdateCooldownTimestamp()
		{
            // Both callback paths write this same lastPreLevelAd field, whatever the reward type.
            GlobalState.User.advertisement.lastPreLevelAd = Util.DateTimeUtil.GetUnixTime();
		}
	}
}

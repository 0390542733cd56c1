/*
 * Tests the popup service's queue and the popup prefabs: launchers enqueue at the back or in
 * front, closing or affirming a popup shows the next queued one, and generic and reward popups
 * fill their texts from translation keys. They also check that back closes only some popups. Each
 * test reads GlobalState.PopupService through the Popups property. Its Current is the showing
 * popup, and its Queue holds the configs waiting behind it. The helpers build launchers by writing
 * private fields through reflection and read Text components by child path under the current
 * popup.
 */
using System.Linq;
using System.Reflection;
using LiveEvents.Model;
using UI.Callbacks;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class PopupTests : GameTest
	{
		private static PopupService Popups
		{
			get { return GlobalState.PopupService; }
		}

		/// <summary>
		/// Builds a launcher on a new GameObject and writes its private popupType and
		/// enqueueInFront fields by reflection. If either field is renamed, GetField returns null
		/// and the SetValue call throws.
		/// </summary>
		private static PopupLauncher Launcher(PopupType type, bool inFront)
		{
			var launcher = new GameObject("Launcher").AddComponent<PopupLauncher>();
			// Set as the scene would serialize them.
			typeof(PopupLauncher).GetField("popupType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(launcher, type);
			typeof(PopupLauncher).GetField("enqueueInFront", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(launcher, inFront);
			return launcher;
		}

		private static string TextOf(string path)
		{
			// Find takes a slash-separated child path and returns null when nothing matches, so a
			// wrong path fails with a NullReferenceException rather than an assertion message.
			return Popups.Current.transform.Find(path).GetComponent<Text>().text;
		}

		[Fact]
		public void PopupLauncherQueuesAtBackOrInFrontAndTheNextShowsOnClose()
		{
			// With nothing showing, the first launch becomes Current, and the next two launches go
			// into the queue.
			Launcher(PopupType.Debug, false).LaunchPopup();
			Launcher(PopupType.DebugLevel, false).LaunchPopup();
			// Queued in front, DebugPVP goes ahead of DebugLevel even though it was launched after
			// it.
			Launcher(PopupType.DebugPVP, true).LaunchPopup();

			Assert.Equal(PopupType.Debug, Popups.Current.Config.Type);
			Assert.Equal(new[] { PopupType.DebugPVP, PopupType.DebugLevel }, Popups.Queue.Select(config => config.Type));

			// Close and Affirmative both move on to the next queued popup in queue order:
			// DebugPVP, then DebugLevel, which leaves the queue empty.
			Popups.Current.Close();
			Assert.Equal(PopupType.DebugPVP, Popups.Current.Config.Type);
			Popups.Current.Affirmative();
			Assert.Equal(PopupType.DebugLevel, Popups.Current.Config.Type);
			Assert.Empty(Popups.Queue);
		}

		[Fact]
		public void TheCloseButtonClosesTheShownPopupAndTheNextQueuedOneShows()
		{
			// The generic popup shows first, so the popup from ShowMail waits behind it. Clicking
			// the shown popup's CloseButton must reveal that popup, and the test expects its type
			// to be NoMail.
			Store.StoreHelper.ShowGenericPopup("t", "m");
			new GameObject("Mail").AddComponent<MailBoxButton>().ShowMail();
			Popups.Current.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
			Assert.Equal(PopupType.NoMail, Popups.Current.Config.Type);
		}

		[Fact]
		public void GenericPopupShowsTitleBodyAndButtonFromTranslationKeys()
		{
			var translations = GlobalState.TranslationService;
			// The service shows this config at once because nothing else is showing, so its texts
			// can be read right after.
			Popups.Enqueue(new GenericPopupConfig
			{
				Type = PopupType.Generic,
				title = translations.GetTranslationForKey("Hearts_Full_Header"),
				mainText = translations.GetTranslationForKey("Hearts_Full_Body"),
				affirmativeButtonKey = "popup_close"
			});

			Assert.Equal("Hearts Full", TextOf("Banner"));
			Assert.Equal("Your hearts are already full. Come back when you need more!", TextOf("Main"));
			// affirmativeButtonKey holds a key, not text: the label shows the key's translation.
			Assert.Equal("Close", TextOf("Button/Label"));
		}

		[Fact]
		public void GenericPopupKeepsThePrefabLabelWithoutAKeyAndAMissingKeyComesBack()
		{
			Popups.Enqueue(new GenericPopupConfig { Type = PopupType.Generic, title = "t", mainText = "m" });
			// Without affirmativeButtonKey the button keeps the label built into the prefab, and
			// the Header image stays disabled.
			Assert.Equal("OK", TextOf("Button/Label"));
			Assert.False(Popups.Current.transform.Find("Header").GetComponent<Image>().enabled);

			// A key with no translation comes back unchanged, so it shows as the raw key rather
			// than as empty text.
			Assert.Equal("no_such_key", GlobalState.TranslationService.GetTranslationForKey("no_such_key"));
		}

		[Fact]
		public void RewardPopupListsItsRewardsWithSingleOrMultipleText()
		{
			Popups.Enqueue(new RewardPopupConfig
			{
				Type = PopupType.Reward,
				rewards = new[] { new ThresholdData.RewardInfo { reward = "bomb", amount = 3 } }
			});

			// Rewards gets one child per reward. The Amount text is "x" plus the amount, and the
			// Icon sprite is the reward name plus "_icon".
			Transform rewards = Popups.Current.transform.Find("Rewards");
			Assert.Equal(1, rewards.childCount);
			Assert.Equal("x3", rewards.GetChild(0).Find("Amount").GetComponent<Text>().text);
			Assert.Equal("bomb_icon", rewards.GetChild(0).Find("Icon").GetComponent<Image>().sprite.name);
			// With a single reward, the body uses the singular text, which names the reward.
			Assert.Equal("You got a Bomb!", TextOf("Text"));

			// Closing first leaves nothing showing, so the next config becomes current instead of
			// waiting in the queue.
			Popups.Current.Close();
			Popups.Enqueue(new RewardPopupConfig
			{
				Type = PopupType.Reward,
				rewards = new[]
				{
					new ThresholdData.RewardInfo { reward = "bomb", amount = 1 },
					new ThresholdData.RewardInfo { reward = "fireworks", amount = 2 }
				}
			});

			Assert.Equal(2, Popups.Current.transform.Find("Rewards").childCount);
			Assert.Equal("You got these rewards!", TextOf("Text"));
		}

		[Fact]
		public void RewardPopupUsesTheGivenKeysBeforeTheDefault()
		{
			Popups.Enqueue(new RewardPopupConfig
			{
				Type = PopupType.Reward,
				rewardTextKey = "pvp_reward",
				multipleTextReward = "pvp_rewards",
				rewards = new ThresholdData.RewardInfo[0]
			});
			// An empty rewards array takes the multiple path. The text is multipleTextReward plus
			// "_multiple", and it shows untranslated because the key has no translation.
			Assert.Equal("pvp_rewards_multiple", TextOf("Text"));
		}

		[Fact]
		public void BackClosesTheShowingPopupButNotTheLoadingOrTheChestClaimPopup()
		{
			Popups.Enqueue(new PopupConfig { Type = PopupType.Debug });
			// The loading popup waits behind Debug. The first back closes Debug, and the second
			// back leaves the loading popup in place.
			Store.StoreHelper.ShowLoadingPopup();
			PressBack();
			Assert.Equal(PopupType.GenericLoading, Popups.Current.Config.Type);
			PressBack();
			Assert.Equal(PopupType.GenericLoading, Popups.Current.Config.Type);

			Popups.Current.Close();
			// The level-up challenge's reward claim popup ignores back as well.
			Popups.Enqueue(new LiveEvents.LevelUpChallenge.UI.Rewards.LevelUpChallengeRewardClaimPopupConfig());
			PressBack();
			Assert.Equal(PopupType.LevelUpChallengeRewardClaim, Popups.Current.Config.Type);
		}
	}
}

/*
 * Checks that user state is saved and loaded again when the game restarts. SavedStateTest gives
 * each test instance its own temp persistentDataPath and starts the game there. Its Dispose clears
 * the path and deletes the folder. The tests change GlobalState.User, call Host.Player.Start again
 * and read the reloaded values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Service;
using State;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Starts the game again on an empty save in its own temp persistentDataPath.
	/// </summary>
	public abstract class SavedStateTest : GameTest
	{
		/// <summary>
		/// A Guid in N format makes the folder unique per test instance.
		/// </summary>
		private readonly string path = Path.Combine(Path.GetTempPath(), "userstate-test-" + Guid.NewGuid().ToString("N"));

		protected SavedStateTest()
		{
			Application.persistentDataPath = path;
			Assert.True(Host.Player.Start(), "the game did not start");
		}

		public override void Dispose()
		{
			base.Dispose();
			Application.persistentDataPath = null;
			Directory.Delete(path, true);
		}
	}

	public class UserStateTests : SavedStateTest
	{
		[Fact]
		public void RewardsPurchasesAndPVPSurviveARestart()
		{
			GlobalState.RewardService.Create("hearts").Apply(2);
			GlobalState.RewardService.Create("fireworks").Apply(3);
			GlobalState.User.purchasables.coins.quantity += 40;
			GlobalState.User.pvp.SetData("pvp-7");
			GlobalState.User.pvp.claimedFinalReward = true;

			Assert.True(Host.Player.Start());

			// A new save starts with 5 hearts, as the unreadable-save test shows, so 5 + 2 = 7.
			Assert.Equal(7L, GlobalState.User.purchasables.hearts.quantity);
			Assert.Equal(3L, GlobalState.User.purchasables.boosters.fireworks);
			Assert.Equal(40L, GlobalState.User.purchasables.coins.quantity);
			Assert.Equal("pvp-7", GlobalState.User.pvp.eventID);
			Assert.True(GlobalState.User.pvp.claimedFinalReward);
		}

		[Fact]
		public void LevelsExistUpToTheMaxLevelAndAreSaved()
		{
			Assert.Equal(1L, GlobalState.User.maxLevel);
			// Only levels 1 to maxLevel exist, and a fresh save has just level 1.
			Assert.Throws<KeyNotFoundException>(() => GlobalState.User.levels[2]);

			GlobalState.User.maxLevel = 3;
			GlobalState.User.levels[2].stars = 2;
			GlobalState.User.levels[3].pgb_timesPerLevel++;
			Assert.True(Host.Player.Start());

			Assert.Equal(3L, GlobalState.User.maxLevel);
			Assert.Equal(2L, GlobalState.User.levels[2].stars);
			Assert.Equal(1, GlobalState.User.levels[3].pgb_timesPerLevel);
			Assert.Throws<KeyNotFoundException>(() => GlobalState.User.levels[4]);
		}

		[Fact]
		public void UnknownBoosterNamesThrowAndAnUnreadableSaveStartsOver()
		{
			Assert.Throws<KeyNotFoundException>(() => GlobalState.User.purchasables.boosters["coins"] += 1);

			// Set to 0 first, so that 5 after the restart shows a fresh default rather than the
			// old value.
			GlobalState.User.purchasables.hearts.quantity = 0;
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "UserState.json"), "{ not json");
			Assert.True(Host.Player.Start());
			Assert.Equal(5L, GlobalState.User.purchasables.hearts.quantity);
		}
	}
}

/*
 * Tests the reward service's Create and Apply for each kind of reward name against the saved user
 * state. It also tests RandomizationHelper.Select, which picks by weight among entries whose
 * minLevel the user's maxLevel has reached.
 */
using System.Linq;
using Rewards;
using UnityCore.Math.Randomization;
using Xunit;

namespace Game.Tests
{
	public class RewardTests : SavedStateTest
	{
		[Fact]
		public void EachRewardTypeChangesTheUserStateByItsAmount()
		{
			var user = GlobalState.User;
			var rewards = GlobalState.RewardService;

			rewards.Create("hearts").Apply(3);
			// Three more hearts give 8, so the saved state starts with 5.
			Assert.Equal(8L, user.purchasables.hearts.quantity);

			rewards.Create("bomb").Apply(2);
			rewards.Create("bomb").Apply(1);
			Assert.Equal(3L, user.purchasables.boosters.bomb);

			long before = Util.DateTimeUtil.GetUnixTime();
			rewards.Create("unlimitedHearts").Apply(600);
			// unlimitedHearts sets unlimitedUntil to now plus the amount in seconds; the range
			// allows one second to pass.
			Assert.InRange(user.purchasables.hearts.unlimitedUntil - before, 600L, 601L);
			Assert.True(user.purchasables.hearts.UnlimitedLives);

			Assert.Equal(0L, GlobalState.Collectables.GetSetInfo("garden").SurfacedAt);
			rewards.Create("rose").Apply(4);
			Assert.Equal(4L, user.collection.GetCount("rose"));
			// A collectable adds to the user's collection and marks its set, garden, as surfaced,
			// moving SurfacedAt away from 0.
			Assert.NotEqual(0L, GlobalState.Collectables.GetSetInfo("garden").SurfacedAt);

			// Applying the set name adds one rose and one tulip, whatever the amount of 9.
			rewards.Create("garden").Apply(9);
			Assert.Equal(5L, user.collection.GetCount("rose"));
			Assert.Equal(1L, user.collection.GetCount("tulip"));

			var nothing = rewards.Create("no such reward");
			Assert.IsType<NullReward>(nothing);
			// An unknown name gives a NullReward whose Apply changes nothing: hearts stay at 8.
			nothing.Apply(5);
			Assert.Equal(8L, user.purchasables.hearts.quantity);
		}

		[Fact]
		public void RewardDataPicksByWeightAmongEntriesWhoseMinimumLevelIsReached()
		{
			var common = new RewardData { name = "bomb", quantity = 1, weight = 1 };
			var late = new RewardData { name = "hammer", quantity = 1, weight = 3, minLevel = 10 };
			var never = new RewardData { name = "fireworks", quantity = 1, weight = 0 };
			var table = new[] { never, late, common };
			UnityEngine.Random.InitState(7);

			// maxLevel is below 10 here, so hammer is excluded and weight-0 fireworks is never
			// chosen, which leaves bomb every time.
			Assert.All(Enumerable.Range(0, 50), i => Assert.Same(common, RandomizationHelper.Select(table)));

			GlobalState.User.maxLevel = 10;
			var picks = Enumerable.Range(0, 400).Select(i => RandomizationHelper.Select(table)).ToList();
			Assert.DoesNotContain(never, picks);
			// Weights 3 to 1 give hammer about 3/4 of 400, about 300; InitState(7) fixes the
			// random sequence.
			Assert.InRange(picks.Count(pick => pick == late), 250, 350);
		}
	}
}

using System.Linq;
using Chests;
using Newtonsoft.Json;
using Rewards;
using Xunit;

namespace Game.Tests
{
	public class ChestTests : GameTest
	{
		[Fact]
		public void LootItemsDrawQuantitiesFromMinToMax()
		{
			var loot = JsonConvert.DeserializeObject<LootData>(@"{
				'loot': { 'common': [ { 'reward': 'bomb', 'min': 2, 'max': 4 }, { 'reward': 'rose', 'max': 2 } ] } }");

			LootItemInfo bomb = loot.loot["common"][0];
			LootItemInfo rose = loot.loot["common"][1];
			Assert.Equal(new[] { 2, 3, 4 }, Enumerable.Range(0, 200).Select(i => bomb.Quantity).Distinct().OrderBy(q => q));
			Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 200).Select(i => rose.Quantity).Distinct().OrderBy(q => q));
		}

		[Fact]
		public void ACollectionChestRewardGeneratesItsPiecesOnce()
		{
			var chest = new CollectionChestReward(new CollectionQualityReward(), 5, "collection_chest");

			var pieces = chest.CollectionRewards;
			Assert.Equal(5, pieces.Values.Sum());
			Assert.All(pieces.Keys, id => Assert.Contains(id, new[] { "rose", "tulip" }));
			Assert.Same(pieces, chest.CollectionRewards);
		}
	}
}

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
		public void LootTablesReadItemsGroupsTablesAndRewardKeyLevels()
		{
			var loot = JsonConvert.DeserializeObject<LootData>(@"{
				'loot': { 'common': [ { 'reward': 'bomb', 'min': 2, 'max': 4, 'weight': 5 }, { 'reward': 'rose', 'max': 2 } ] },
				'rewardData': { 'bomb': { 'id': 'bomb', 'minimumLevel': 10 } } }");
			var tables = JsonConvert.DeserializeObject<TableData>(@"{ 'tables': { 'level': { 'groups': {
				'small': [ { 'id': 'common', 'weight': 3 }, { 'id': 'rare', 'weight': 1 } ] } } } }");

			LootItemInfo bomb = loot.loot["common"][0];
			LootItemInfo rose = loot.loot["common"][1];
			Assert.Equal("bomb", bomb.Reward);
			Assert.Equal(5, bomb.Weight);
			Assert.Equal(new[] { 2, 3, 4 }, Enumerable.Range(0, 200).Select(i => bomb.Quantity).Distinct().OrderBy(q => q));
			Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 200).Select(i => rose.Quantity).Distinct().OrderBy(q => q));
			Assert.Equal(10, loot.rewardData["bomb"].minimumLevel);

			GroupEntry[] small = tables.tables["level"].groups["small"].ToArray();
			Assert.Equal(new[] { "common", "rare" }, small.Select(entry => entry.id));
			Assert.Equal(new[] { 3, 1 }, small.Select(entry => entry.Weight));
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

using System;
using CRM.Placement;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : GameTest
	{
		[Fact]
		public void PlacementTypeGivesPlacementIds()
		{
			Assert.Equal("out_of_lives", PlacementType.FromBasicType(BasicPlacementType.OutOfLives));
			Assert.Equal("round_lost_level_12", PlacementType.RoundLostLevel(12));
			Assert.Equal("round_won_level_3", PlacementType.RoundWonLevel(3));
			Assert.Equal(PlacementType.FromBasicType(BasicPlacementType.SalePressed), PlacementType.MapBadgeClick("sale"));
			foreach (BasicPlacementType type in Enum.GetValues(typeof(BasicPlacementType)))
			{
				Assert.NotEmpty(PlacementType.FromBasicType(type));
			}
		}
	}
}

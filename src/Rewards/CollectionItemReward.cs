/*
 * Grants a single collection item by passing its ID and the count to the global collectables
 * store.
 */
namespace Rewards {
    public sealed class CollectionItemReward : CollectionReward {
        private string itemID;

        public CollectionItemReward(string itemID) {
            this.itemID = itemID;
        }

        public override void Apply(int count) {
            GlobalState.Collectables.Collect(itemID, count);
        }
    }
}

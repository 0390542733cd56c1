/*
 * Grants a whole collection set through the global collectables store; Apply ignores the count it
 * receives.
 */
namespace Rewards {
    public sealed class CollectionSetReward : CollectionReward {
        private string setID;

        public CollectionSetReward(string setID) {
            this.setID = setID;
        }

        public override void Apply(int count) {
            GlobalState.Collectables.ForceCollectSet(setID);
        }
    }
}

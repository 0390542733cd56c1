/*
 * Grants a booster by adding the count to the user's stored total for that booster key and derives
 * the booster's icon asset name from the same key.
 */
namespace Rewards {
    public sealed class BoosterReward : Reward {
        private string boosterProperty;

        public BoosterReward(string boosterProperty) {
            this.boosterProperty = boosterProperty;
        }

        public void Apply(int count) {
            GlobalState.User.purchasables.boosters[boosterProperty] += count;
        }

        public string GetAssetName() {
            // For example, the key "bomb" yields the asset name "bomb_icon".
            return string.Format("{0}_icon", boosterProperty);
        }
    }
}

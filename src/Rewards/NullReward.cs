/*
 * Does nothing when applied and has an empty asset name.
 */
namespace Rewards {
    public sealed class NullReward : Reward {
        public NullReward() { }

        public void Apply(int count) { }

        public string GetAssetName() {
            return string.Empty;
        }
    }
}

/*
 * Shared base for collection rewards, supplying one common icon.
 */
namespace Rewards {
    public abstract class CollectionReward : Reward {
        public abstract void Apply(int count);

        public virtual string GetAssetName() {
            return "collections_icon";
        }
    }
}

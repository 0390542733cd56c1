/*
 * Turns on unlimited lives for the user, passing the count through, and uses the same heart icon
 * as plain hearts.
 */
namespace Rewards {
    public sealed class UnlimitedHeartsReward : Reward {
        public UnlimitedHeartsReward() { }

        public void Apply(int count) {
            GlobalState.User.purchasables.hearts.ActivateUnlimitedLives(count);
        }

        public string GetAssetName() {
            return "heart_icon";
        }
    }
}

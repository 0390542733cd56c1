/*
 * Tutorial reward that adds the given count to the user's booster inventory entry named by the
 * stored property string.
 */
namespace FTUE.Rewards
{
    public class BoosterTutorialReward : TutorialReward
    {
        string boosterProperty;

        public BoosterTutorialReward(string boosterProperty)
        {
            this.boosterProperty = boosterProperty;
        }

        public void Apply(int count)
        {
            GlobalState.User.purchasables.boosters[boosterProperty] += count;
        }
    }
}

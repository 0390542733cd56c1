/*
 * Tutorial reward whose Apply ignores the count and changes nothing; it is the factory's default.
 */
namespace FTUE.Rewards
{
    public sealed class NullReward : TutorialReward
    {
        public NullReward()
        {
        }

        public void Apply(int count)
        {
        }
    }
}

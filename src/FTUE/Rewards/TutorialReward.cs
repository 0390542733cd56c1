/*
 * Contract for a tutorial reward that grants some count of an item.
 */
namespace FTUE.Rewards
{
    public interface TutorialReward
    {
        void Apply(int count);
    }
}

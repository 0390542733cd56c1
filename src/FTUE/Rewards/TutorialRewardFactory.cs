/*
 * Maps item type names to tutorial rewards and falls back to a shared do-nothing reward for
 * unknown names. At construction it reflects over the user's booster inventory object. For each
 * public instance property of type long, it registers a booster reward keyed by that property's
 * name.
 */
using System.Collections.Generic;
using System.Reflection;
using gs.util.reflect;

namespace FTUE.Rewards
{
    public sealed class TutorialRewardFactory
    {
        private readonly Dictionary<string, TutorialReward> rewards = new Dictionary<string, TutorialReward>();
        private readonly TutorialReward defaultReward = new NullReward();

        public TutorialRewardFactory()
        {
            // Dereferences the global user's booster inventory here, so that data must exist
            // before the factory is constructed.
            var inventoryType = GlobalState.User.purchasables.boosters.GetType();
            foreach (var property in inventoryType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only long-typed properties are taken as booster counts; a name of any other
                // property falls through to the default reward.
                if (property.PropertyType == typeof(long))
                {
                    rewards[property.Name] = new BoosterTutorialReward(property.Name);
                }
            }
        }

        public TutorialReward Create(string itemType)
        {
            TutorialReward reward = defaultReward;
            // The lookup uses the dictionary's default ordinal comparer, so a name that differs
            // from a property name only in case gets the NullReward.
            if (rewards.ContainsKey(itemType))
            {
                reward = rewards[itemType];
            }
            return reward;
        }
    }
}

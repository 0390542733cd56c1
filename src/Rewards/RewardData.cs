/*
 * Serializable entry for one reward with its name, amount and selection weight, exposed through
 * IWeighted for weighted random picking. Its effective weight depends on the user's progress, so
 * an entry stays out of the draw until the user reaches its level.
 */
using System;
using UnityCore.Math.Randomization;
using UnityEngine;

namespace Rewards {
    [Serializable]
    public sealed class RewardData : IWeighted {
        [Tooltip("The internal name of the reward to give the player.")]
        public string name;
        [Tooltip("The quantity of the reward to give the player.")]
        public int quantity;
        [Tooltip("The weight of this reward in the random distribution. Pi=Wi/sum(W)")]
        public int weight;
        [Tooltip("Allow filtering by level")]
        public int minLevel;

        /// <summary>
        /// A minLevel of 0 turns level filtering off. Otherwise the weight drops to 0 while the
        /// user's maxLevel is below minLevel. For example, with minLevel 5 and weight 10, a
        /// maxLevel of 3 gives 0, and a maxLevel of 5 gives 10.
        /// </summary>
        public int Weight {
            get {
                int result = weight;
                if(minLevel != 0 && GlobalState.User.maxLevel < minLevel) {
                    result = 0;
                }
                return result;
            }
        }
    }
}

/*
 * Makes a chest reward whose rewarder is a collection quality reward; it generates pieces for the
 * quantity at construction and exposes them as a dictionary of string keys to ints.
 */
using System.Collections.Generic;

namespace Chests
{
    public class CollectionChestReward : ChestReward
    {
        public Dictionary<string, int> CollectionRewards
        {
            get
            {
                return Rewarder.Pieces;
            }
        }

        public CollectionChestReward(Rewards.Reward rewarder, int quantity, string id) : base(rewarder, quantity, id)
        {
            // Runs after the base constructor has stored the rewarder that Rewarder casts.
            Rewarder.GeneratePieces(quantity);
        }

        private Rewards.CollectionQualityReward Rewarder
        {
            // Throws InvalidCastException if the rewarder is any other Reward type.
            get { return (Rewards.CollectionQualityReward)rewarder; }
        }
    }
}

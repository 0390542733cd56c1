/*
 * Holds the JSON-mapped data for chest loot tables: loot lists and reward data keyed by string,
 * and weighted group entries organised into named tables. Newtonsoft.Json fills the fields through
 * JsonProperty, including the private fields of LootItemInfo, which rolls a random quantity each
 * time it is read.
 */
using System;
using System.Collections.Generic;
using Util;
using Newtonsoft.Json;

namespace Chests
{
    [Serializable]
    public sealed class LootData
    {
        [JsonProperty]
        public Dictionary<string, List<LootItemInfo>> loot;
        [JsonProperty]
        public Dictionary<string, RewardKeyData> rewardData;
    }

    [Serializable]
    public sealed class GroupData
    {
        [JsonProperty]
        public Dictionary<string, List<GroupEntry>> groups;
    }

    [Serializable()]
    public sealed class TableData
    {
        [JsonProperty]
        public Dictionary<string, GroupData> tables;
    }

    [Serializable()]
    public sealed class LootItemInfo
    {
        [JsonProperty]
        private string reward;
        [JsonProperty]
        private int min;
        [JsonProperty]
        private int max;
        [JsonProperty]
        private int weight;

        /// <summary>
        /// Shared by every LootItemInfo and seeded once from the Unix time.
        /// </summary>
        static private Random random = new Random((int)DateTimeUtil.GetUnixTime());

        public string Reward
        {
            get
            {
                return reward;
            }
        }

        public int Quantity
        {
            get
            {
                // The upper bound of Random.Next is exclusive, so max + 1 makes max reachable; min
                // 1 and max 3 give 1, 2 or 3, with a fresh roll on each read. A min greater than
                // max makes the call throw.
                return random.Next(min, max + 1);
            }
        }

        public int Weight
        {
            get
            {
                return weight;
            }
        }

        /// <summary>
        /// Items built in code always have min 1 and weight 1, giving a quantity from 1 to max.
        /// </summary>
        public LootItemInfo(string reward, int max)
        {
            this.reward = reward;
            this.max = max;
            min = 1;
            weight = 1;
        }
    }

    [Serializable]
    public sealed class GroupEntry
    {
        [JsonProperty]
        public string id;
        [JsonProperty]
        public int weight;

        public int Weight
        {
            get
            {
                return weight;
            }
        }
    }

    [Serializable]
    public sealed class RewardKeyData
    {
        [JsonProperty]
        public string id;
        [JsonProperty]
        public int minimumLevel;
    }
}

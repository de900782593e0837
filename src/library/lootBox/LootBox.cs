/*
 * Builds a loot box definition from JSON: a type id, a double chance float, type and asset key
 * strings, and an order int. It also holds a list of ChancedReward entries and a Data block with
 * cooldown, resource id and ruby cost. Each ChancedReward wraps its own list of SimpleReward
 * objects, so Rewards is a list of reward bundles rather than a flat list.
 */
using System.Collections.Generic;
using library.lootBox.data;
using library.lootBox.lootBoxRewards;
using utils.SimpleJSON;

namespace library.lootBox
{
    public class LootBox
    {
        public readonly int TypeId;
        public readonly float DoubleChance;
        public readonly string Type;
        public readonly string AssetKey;
        public readonly List<ChancedReward> Rewards;
        public readonly int Order;
        public readonly Data Data;

        public LootBox(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            DoubleChance = config["doubleChance"].AsFloat;
            Type = config["type"].Value;
            AssetKey = config["assetKey"].Value;
            Rewards = new List<ChancedReward>();
            var rewardsConfigArray = config["rewards"].AsArray;
            foreach (JSONNode itemConfig in rewardsConfigArray)
            {
                ChancedReward item = new ChancedReward(itemConfig);
                if (item != null)
                {
                    Rewards.Add(item);
                }
            }
            Order = config["order"].AsInt;
            Data =  new Data(config["data"]);
        }
    }
}

/*
 * Holds a reward as a list of RewardItem entries, each a type id with an amount parsed by
 * RewardAmount.FromJSON.
 */
using System.Collections.Generic;
using library.reward.rewardItems;
using utils.SimpleJSON;

namespace library.reward
{
    public class Reward
    {
        public readonly List<RewardItem> Items;

        public Reward(JSONNode config)
        {
            Items = new List<RewardItem>();
            // Unlike the other parsers here, items is optional: without it the loop is skipped,
            // and Items stays an empty list rather than null.
            if (config["items"] != null)
            {
                var rewardConfigArray = config["items"].AsArray;
                foreach (JSONNode itemConfig in rewardConfigArray)
                {
                    RewardItem item = new RewardItem(itemConfig);
                    if (item != null)
                    {
                        Items.Add(item);
                    }
                }
            }
        }
    }
}

/*
 * Holds one loot box reward entry as a list of SimpleReward objects built from the node's reward
 * array, so a single entry can hold several rewards. The list keeps the JSON order.
 */
using System.Collections.Generic;
using library.simpleReward;
using utils.SimpleJSON;

namespace library.lootBox.lootBoxRewards
{
    public class ChancedReward
    {
        public readonly List<SimpleReward> Reward;

        public ChancedReward(JSONNode config)
        {
            Reward = new List<SimpleReward>();
            var rewardConfigArray = config["reward"].AsArray;
            foreach (JSONNode itemConfig in rewardConfigArray)
            {
                SimpleReward item = new SimpleReward(itemConfig);
                if (item != null)
                {
                    Reward.Add(item);
                }
            }
        }
    }
}

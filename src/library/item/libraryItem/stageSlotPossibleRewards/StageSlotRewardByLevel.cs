/*
 * Holds one possible-reward group for a stage slot: a list of reward ints, a list of level ints
 * and a capacity. Both lists are copied from their JSON arrays in order with AsInt. They are read
 * independently, so nothing ties the number of rewards to the number of levels.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.item.libraryItem.stageSlotPossibleRewards
{
    public class StageSlotRewardByLevel
    {
        public readonly List<int> Rewards;
        public readonly List<int> Levels;
        public readonly int Capacity;

        public StageSlotRewardByLevel(JSONNode config)
        {
            Rewards = new List<int>();
            var rewardsConfigArray = config["rewards"].AsArray;
            foreach (JSONNode itemConfig in rewardsConfigArray)
            {
                var item = itemConfig.AsInt;
                Rewards.Add(item);
            }
            
            Levels = new List<int>();
            var levelsConfigArray = config["levels"].AsArray;
            foreach (JSONNode itemConfig in levelsConfigArray)
            {
                var item = itemConfig.AsInt;
                Levels.Add(item);
            }
            
            Capacity = config["capacity"].AsInt;
        }
    }
}

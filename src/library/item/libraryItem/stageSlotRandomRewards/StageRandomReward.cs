/*
 * Holds one random reward option for a stage slot: a type id and a list of level ints copied in
 * JSON order. An empty levels array gives an empty list.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.item.libraryItem.stageSlotRandomRewards
{
    public class StageRandomReward
    {
        public readonly int TypeId;
        public readonly List<int> Levels;

        public StageRandomReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Levels = new List<int>();
            var levelsConfigArray = config["levels"].AsArray;
            foreach (JSONNode itemConfig in levelsConfigArray)
            {
                var item = itemConfig.AsInt;
                Levels.Add(item);
            }
        }
    }
}

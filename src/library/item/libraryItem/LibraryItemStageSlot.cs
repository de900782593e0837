/*
 * Builds a stage slot library entry: an x and y position, a stage id and two reward lists. The
 * possibleRewards elements become StageSlotRewardByLevel objects, each holding reward ints, level
 * ints and a capacity. The randomRewards elements become StageRandomReward objects, each a type id
 * with its levels. Both lists are filled in JSON order and are non-null once the constructor
 * returns.
 */
using System.Collections.Generic;
using library.item.libraryItem.stageSlotPossibleRewards;
using library.item.libraryItem.stageSlotRandomRewards;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemStageSlot : LibraryItem
    {
        public readonly int X;
        public readonly int Y;
        public readonly int StageId;
        public readonly List<StageSlotRewardByLevel> PossibleRewards;
        public readonly List<StageRandomReward> RandomRewards;

        public LibraryItemStageSlot(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            StageId = config["stageId"].AsInt;
            PossibleRewards = new List<StageSlotRewardByLevel>();
            var possibleRewardsConfigArray = config["possibleRewards"].AsArray;
            foreach (JSONNode itemConfig in possibleRewardsConfigArray)
            {
                StageSlotRewardByLevel item = new StageSlotRewardByLevel(itemConfig);
                if (item != null)
                {
                    PossibleRewards.Add(item);
                }
            }
            // Random rewards are read after possible rewards; the two arrays are independent and
            // may differ in length.
            RandomRewards = new List<StageRandomReward>();
            var randomRewardsConfigArray = config["randomRewards"].AsArray;
            foreach (JSONNode itemConfig in randomRewardsConfigArray)
            {
                StageRandomReward item = new StageRandomReward(itemConfig);
                if (item != null)
                {
                    RandomRewards.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.StageSlot;
        }
    }
}

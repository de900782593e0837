/*
 * Builds a quest library entry from a JSON node. The base LibraryItem constructor runs first, then
 * this class reads the required amount and the deleted value as ints. The rewards array becomes
 * RangedReward objects built directly, while each conditions element is handed to
 * EventCondition.FromJSON.
 */
using System.Collections.Generic;
using library.eventCondition;
using library.rangedReward;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemQuest : LibraryItem
    {
        public readonly int RequiredAmount;
        public readonly List<RangedReward> Rewards;
        public readonly int Deleted;
        public readonly List<EventCondition> Conditions;

        public LibraryItemQuest(JSONNode config) : base(config)
        {
            RequiredAmount = config["requiredAmount"].AsInt;
            
            Rewards = new List<RangedReward>();
            var rewardsConfigArray = config["rewards"].AsArray;
            foreach (JSONNode itemConfig in rewardsConfigArray)
            {
                RangedReward item = new RangedReward(itemConfig);
                if (item != null)
                {
                    Rewards.Add(item);
                }
            }
            
            Deleted = config["deleted"].AsInt;
            
            // Both lists are created before their arrays are read, so an empty array still leaves
            // a non-null, empty list, and elements keep their JSON order.
            Conditions = new List<EventCondition>();
            var conditionsConfigArray = config["conditions"].AsArray;
            foreach (JSONNode itemConfig in conditionsConfigArray)
            {
                EventCondition item = EventCondition.FromJSON(itemConfig);
                if (item != null)
                {
                    Conditions.Add(item);
                }
            }
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Quest;
        }
    }
}

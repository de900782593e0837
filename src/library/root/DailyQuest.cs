/*
 * Builds a daily quest definition: an id, a list of completion progress ints, a list of event
 * conditions and an asset key. Conditions go through EventCondition.FromJSON, while progress
 * values are copied with AsInt in JSON order.
 */
using System.Collections.Generic;
using library.eventCondition;
using utils.SimpleJSON;

namespace library.root
{
    public class DailyQuest
    {
        public readonly int Id;
        public readonly List<int> CompleteProgress;
        public readonly List<EventCondition> Conditions;
        public readonly string AssetKey;

        public DailyQuest(JSONNode config)
        {
            Id = config["id"].AsInt;
            // CompleteProgress keeps every value in order, so [5, 10, 20] becomes three entries,
            // and an empty array gives an empty list.
            CompleteProgress = new List<int>();
            var completeProgressConfigArray = config["completeProgress"].AsArray;
            foreach (JSONNode itemConfig in completeProgressConfigArray)
            {
                var item = itemConfig.AsInt;
                CompleteProgress.Add(item);
            }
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
            AssetKey = config["assetKey"].Value;
        }
    }
}

/*
 * Pairs a list of type ids, read from forTypeId in JSON order, with a Requirements set. Duplicates
 * in the id list are kept as given.
 */
using System.Collections.Generic;
using library.requirements;
using utils.SimpleJSON;

namespace library.rewardFilter
{
    public class RewardFilter
    {
        public readonly List<int> ForTypeId;
        public readonly Requirements Requirements;
        
        public RewardFilter(JSONNode config)
        {
            ForTypeId = new List<int>();
            var forTypeIdConfigArray = config["forTypeId"].AsArray;
            foreach (JSONNode itemConfig in forTypeIdConfigArray)
            {
                var item = itemConfig.AsInt;
                ForTypeId.Add(item);
            }

            Requirements = new Requirements(config["requirements"]);
        }
    }
}

/*
 * Holds a set of requirement items parsed from the node's items array. Each element goes through
 * RequirementsItem.FromJSON, so one element with an unknown type makes the whole constructor
 * throw.
 */
using System.Collections.Generic;
using library.requirements.item;
using utils.SimpleJSON;

namespace library.requirements
{
    public class Requirements
    {
        public readonly List<RequirementsItem> Items;

        public Requirements(JSONNode config)
        {
            Items = new List<RequirementsItem>();
            var itemsConfigArray = config["items"].AsArray;
            foreach (JSONNode itemConfig in itemsConfigArray)
            {
                RequirementsItem item = RequirementsItem.FromJSON(itemConfig);
                if (item != null)
                {
                    Items.Add(item);
                }
            }
        }
    }
}

/*
 * Reads a split id and an integer group list from JSON. Group is never null: it stays empty when
 * config["group"] compares equal to null, and otherwise holds each element's AsInt in array order.
 */
namespace library.tutorialItem.split
{
    using System.Collections.Generic;
    using utils.SimpleJSON;

    public class Split
    {
        public readonly int SplitId;
        public readonly List<int> Group;
    
        public Split(JSONNode config)
        {
            SplitId = config["splitId"].AsInt;
            Group = new List<int>();
            if (config["group"] != null)
            {
                var array = config["group"].AsArray;
                foreach (JSONNode split in array)
                {
                    var group = split.AsInt;
                    Group.Add(group);
                }   
            }
        }
    }
}

/*
 * Wraps one group number read from the group key of a JSON object.
 */
namespace library.rootSplit.splitGroups {
    using utils.SimpleJSON;

    public class SplitGroups {
        public readonly int Group;

        public SplitGroups(JSONNode config) {
            Group = config["group"].AsInt;
        }
    }
}

/*
 * Builds one split entry from JSON: an id, a target action string, the list of groups read from
 * the groups array in order, and a default group number.
 */
namespace library.rootSplit {
    using System.Collections.Generic;
    using library.rootSplit.splitGroups;
    using utils.SimpleJSON;

    public class Split {
        public readonly int Id;
        public readonly string TargetAction;
        public readonly List<SplitGroups> Groups;
        public readonly int DefaultGroup;

        public Split(JSONNode config) {
            Id = config["id"].AsInt;
            TargetAction = config["targetAction"].Value;
            Groups = new List<SplitGroups>();
            var tmpGroupsList = config["groups"].AsArray;

            foreach (JSONNode tmpData in tmpGroupsList) {
                var tmpModel = new SplitGroups(tmpData);
                if (tmpModel != null) {
                    Groups.Add(tmpModel);
                }
            }

            // DefaultGroup is read after the groups but is not compared with them, so it can hold
            // a number that appears in no SplitGroups entry.
            DefaultGroup = config["defaultGroup"].AsInt;
        }
    }
}

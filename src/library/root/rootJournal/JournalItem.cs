/*
 * Reads one journal entry from JSON: its id, an icon key, a Requirements block parsed by that
 * class's own constructor, and one JournalComment for each element of the comments array, kept in
 * array order.
 */
namespace library.root.rootJournal {
    using System.Collections.Generic;
    using library.requirements;
    using library.root.rootJournal.rootJournalComments;
    using utils.SimpleJSON;

    public class JournalItem {
        public readonly int JournalId;
        public readonly string IconAssetKey;
        public readonly Requirements Requirements;
        public readonly List<JournalComment> Comments;

        public JournalItem(JSONNode config) {
            JournalId = config["journalId"].AsInt;
            IconAssetKey = config["iconAssetKey"].Value;
            Requirements = new Requirements(config["requirements"]);
            Comments = new List<JournalComment>();
            // comments has no presence check, so each journal entry is expected to include the
            // array, even if it is empty.
            var tmpCommentsList = config["comments"].AsArray;

            foreach (JSONNode tmpData in tmpCommentsList) {
                var tmpModel = new JournalComment(tmpData);
                if (tmpModel != null) {
                    Comments.Add(tmpModel);
                }
            }
        }
    }
}

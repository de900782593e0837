/*
 * Holds one journal comment, which carries only an icon asset key taken as a string from JSON.
 */
namespace library.root.rootJournal.rootJournalComments {
    using utils.SimpleJSON;

    public class JournalComment {
        public readonly string IconAssetKey;

        public JournalComment(JSONNode config) {
            IconAssetKey = config["iconAssetKey"].Value;
        }
    }
}

/*
 * Reads the alliance settings: a member limit as an int, and the daily-help rules, which
 * AllianceDailyHelpConfig parses from the nested dailyHelp object.
 */
namespace library.settings.alliance {
    using library.settings.alliance.dailyHelp;
    using utils.SimpleJSON;

    public class AllianceConfig {
        public readonly int MembersLimit;
        public readonly AllianceDailyHelpConfig DailyHelp;

        public AllianceConfig(JSONNode config) {
            MembersLimit = config["membersLimit"].AsInt;
            DailyHelp = new AllianceDailyHelpConfig(config["dailyHelp"]);
        }
    }
}

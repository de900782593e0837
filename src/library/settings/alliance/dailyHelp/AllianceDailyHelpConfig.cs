/*
 * Holds three ints from the alliance dailyHelp object: food per help, a daily food cap and a daily
 * count cap. They are stored exactly as configured, and nothing here checks them against each
 * other.
 */
namespace library.settings.alliance.dailyHelp {
    using utils.SimpleJSON;

    public class AllianceDailyHelpConfig {
        public readonly int FoodPerHelp;
        public readonly int FoodLimitPerDay;
        public readonly int LimitPerDay;

        public AllianceDailyHelpConfig(JSONNode config) {
            FoodPerHelp = config["foodPerHelp"].AsInt;
            FoodLimitPerDay = config["foodLimitPerDay"].AsInt;
            LimitPerDay = config["limitPerDay"].AsInt;
        }
    }
}

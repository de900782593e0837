/*
 * Reads the core game settings: two strings, an optional list of recharge speed-up costs, and the
 * in-battle cost tables, which InBattleCost parses from its own nested object.
 */
namespace library.settings.coregame {
    using System.Collections.Generic;
    using library.root;
    using library.settings.coregame.inBattleCost;
    using utils.SimpleJSON;

    public class CoreGameSettings {
        public readonly string HeroFrame;
        public readonly string HeroCharacter;
        public readonly List<CostItem> SpeedUpRechargeCost;
        public readonly InBattleCost InBattleCost;

        public CoreGameSettings(JSONNode config) {
            HeroFrame = config["heroFrame"].Value;
            HeroCharacter = config["heroCharacter"].Value;
            SpeedUpRechargeCost = new List<CostItem>();

            // speedUpRechargeCost is the only optional list in this class; when the key is
            // missing, the list stays empty rather than null, so callers can iterate it without a
            // null check.
            if (config["speedUpRechargeCost"] != null) {
                var tmpSpeedUpRechargeCostList = config["speedUpRechargeCost"].AsArray;

                foreach (JSONNode tmpData in tmpSpeedUpRechargeCostList) {
                    var tmpModel = new CostItem(tmpData);
                    if (tmpModel != null) {
                        SpeedUpRechargeCost.Add(tmpModel);
                    }
                }
            }

            InBattleCost = new InBattleCost(config["inBattleCost"]);
        }
    }
}

/*
 * Parses the settings object into typed fields. Each nested object goes to its own class
 * constructor, and each list is built one element at a time in JSON order. dailyQuestRefreshCost
 * and excludedAutoCrew are optional and become empty lists when missing; the other list keys in
 * this file are read without a presence check. CostItem, from library.root, is the shared cost
 * entry type used for both the alliance-creation price list and the rename price list.
 */
namespace library.settings {
    using System.Collections.Generic;
    using library.root;
    using library.settings.alliance;
    using library.settings.allianceInputValidate;
    using library.settings.arenaTokenBuyCost;
    using library.settings.coregame;
    using library.settings.foodBuyCost;
    using library.settings.goldBuyCost;
    using library.settings.nameValidate;
    using library.settings.pvpArena;
    using library.settings.settingsDailyQuestRewards;
    using library.settings.settingsHeroItemUpgrade;
    using utils.SimpleJSON;

    public class Settings {
        public readonly AllianceConfig Alliance;
        public readonly PvpArena PvpArena;
        public readonly List<HeroItemUpgrade> HeroItemUpgrade;
        public readonly bool DailyQuestEnabled;
        public readonly List<int> DailyQuestRefreshCost;
        public readonly List<SettingsDailyQuestRewards> DailyQuestRewards;
        public readonly List<CostItem> AllianceCreateCost;
        public readonly List<int> ExcludedAutoCrew;
        public readonly NameValidate NameValidate;
        public readonly AllianceInputValidate AllianceInputValidate;
        public readonly int ReloadChatOnReconnect;
        public readonly int AccelerateFreeSeconds;
        public readonly List<CostItem> ChangeNameCost;
        public readonly FoodBuyCost FoodBuyCost;
        public readonly GoldBuyCost GoldBuyCost;
        public readonly ArenaTokenBuyCost ArenaTokenBuyCost;
        public readonly CoreGameSettings Coregame;

        public Settings(JSONNode config) {
            Alliance = new AllianceConfig(config["alliance"]);
            PvpArena = new PvpArena(config["pvpArena"]);
            HeroItemUpgrade = new List<HeroItemUpgrade>();
            var tmpHeroItemUpgradeList = config["heroItemUpgrade"].AsArray;

            foreach (JSONNode tmpData in tmpHeroItemUpgradeList) {
                var tmpModel = new HeroItemUpgrade(tmpData);
                if (tmpModel != null) {
                    HeroItemUpgrade.Add(tmpModel);
                }
            }

            DailyQuestEnabled = config["dailyQuestEnabled"].AsBool;
            DailyQuestRefreshCost = new List<int>();

            // Optional key: SimpleJSON's overloaded null comparison skips the loop when it is
            // absent, so DailyQuestRefreshCost stays empty rather than null.
            if (config["dailyQuestRefreshCost"] != null) {
                var tmpDailyQuestRefreshCostList = config["dailyQuestRefreshCost"].AsArray;

                foreach (JSONNode tmpData in tmpDailyQuestRefreshCostList) {
                    // Elements are plain numbers, so each is converted with AsInt and added
                    // directly; with [0, 10, 20] the list holds 0, 10 and 20 at indexes 0 to 2.
                    var tmpModel = tmpData.AsInt;
                    DailyQuestRefreshCost.Add(tmpModel);
                }
            }

            DailyQuestRewards = new List<SettingsDailyQuestRewards>();
            var tmpDailyQuestRewardsList = config["dailyQuestRewards"].AsArray;

            foreach (JSONNode tmpData in tmpDailyQuestRewardsList) {
                // Each element becomes a SettingsDailyQuestRewards (min, max and rewardsByChest),
                // not a DailyQuestRewards (tier and rewards); the field's type decides which class
                // parses the JSON.
                var tmpModel = new SettingsDailyQuestRewards(tmpData);
                if (tmpModel != null) {
                    DailyQuestRewards.Add(tmpModel);
                }
            }

            AllianceCreateCost = new List<CostItem>();
            var tmpAllianceCreateCostList = config["allianceCreateCost"].AsArray;

            foreach (JSONNode tmpData in tmpAllianceCreateCostList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    AllianceCreateCost.Add(tmpModel);
                }
            }

            ExcludedAutoCrew = new List<int>();

            // Also optional; the ids are stored as ints in config order, and duplicates are kept
            // as they appear.
            if (config["excludedAutoCrew"] != null) {
                var tmpExcludedAutoCrewList = config["excludedAutoCrew"].AsArray;

                foreach (JSONNode tmpData in tmpExcludedAutoCrewList) {
                    var tmpModel = tmpData.AsInt;
                    ExcludedAutoCrew.Add(tmpModel);
                }
            }

            NameValidate = new NameValidate(config["nameValidate"]);
            AllianceInputValidate = new AllianceInputValidate(config["allianceInputValidate"]);
            // Read as an int, not a bool, so whatever number the config holds is kept unchanged.
            ReloadChatOnReconnect = config["reloadChatOnReconnect"].AsInt;
            AccelerateFreeSeconds = config["accelerateFreeSeconds"].AsInt;
            // changeNameCost has the same CostItem shape as allianceCreateCost and, like it, is
            // read without a presence check.
            ChangeNameCost = new List<CostItem>();
            var tmpChangeNameCostList = config["changeNameCost"].AsArray;

            foreach (JSONNode tmpData in tmpChangeNameCostList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    ChangeNameCost.Add(tmpModel);
                }
            }

            // The three purchase tables share a layout of lots with a cost list, but each is its
            // own class and is parsed from its own key.
            FoodBuyCost = new FoodBuyCost(config["foodBuyCost"]);
            GoldBuyCost = new GoldBuyCost(config["goldBuyCost"]);
            ArenaTokenBuyCost = new ArenaTokenBuyCost(config["arenaTokenBuyCost"]);
            Coregame = new CoreGameSettings(config["coregame"]);
        }
    }
}

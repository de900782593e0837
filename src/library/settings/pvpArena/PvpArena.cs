/*
 * Parses the PvP arena settings: a move count, two frame strings, the cost list for a fight, the
 * win and lose rewards, the arena shop and the ranking reward table. Nested objects go to the
 * Reward and ArenaShop constructors. Lists are built in JSON order.
 */
namespace library.settings.pvpArena {
    using System.Collections.Generic;
    using library.reward;
    using library.root;
    using library.settings.pvpArena.pvpArenaTopAward;
    using library.settings.pvpArena.shop;
    using utils.SimpleJSON;

    public class PvpArena {
        public readonly int BattleMoves;
        public readonly string DefenderFrame;
        public readonly string AttackerFrame;
        public readonly List<CostItem> PvpCost;
        public readonly Reward WinAward;
        public readonly ArenaShop Shop;
        public readonly Reward LoseAward;
        public readonly List<TopAwardRow> TopAward;

        public PvpArena(JSONNode config) {
            BattleMoves = config["battleMoves"].AsInt;
            DefenderFrame = config["defenderFrame"].Value;
            AttackerFrame = config["attackerFrame"].Value;
            PvpCost = new List<CostItem>();
            var tmpPvpCostList = config["pvpCost"].AsArray;

            foreach (JSONNode tmpData in tmpPvpCostList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    PvpCost.Add(tmpModel);
                }
            }

            // The win and lose awards use the same Reward type but are read from separate keys, so
            // changing one leaves the other as configured.
            WinAward = new Reward(config["winAward"]);
            Shop = new ArenaShop(config["shop"]);
            LoseAward = new Reward(config["loseAward"]);
            TopAward = new List<TopAwardRow>();
            // topAward rows are kept in config order; nothing here sorts them or checks whether
            // their place ranges overlap.
            var tmpTopAwardList = config["topAward"].AsArray;

            foreach (JSONNode tmpData in tmpTopAwardList) {
                var tmpModel = new TopAwardRow(tmpData);
                if (tmpModel != null) {
                    TopAward.Add(tmpModel);
                }
            }
        }
    }
}

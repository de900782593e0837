namespace library.settings.pvpArena.shop.shopLots {
    using System.Collections.Generic;
    using library.root;
    using utils.SimpleJSON;

    /// <summary>
    /// One shop lot. Cost here is a single int, unlike the CostItem lists used elsewhere. Order is
    /// stored as given; the arena window sorts lots by it.
    /// </summary>
    public class ArenaShopLot {
        public readonly int Id;
        public readonly int Limit;
        public readonly int Order;
        public readonly int Cost;
        public readonly List<CostItem> Rewards;

        public ArenaShopLot(JSONNode config) {
            Id = config["id"].AsInt;
            Limit = config["limit"].AsInt;
            Order = config["order"].AsInt;
            Cost = config["cost"].AsInt;
            Rewards = new List<CostItem>();
            var tmpRewardsList = config["rewards"].AsArray;

            foreach (JSONNode tmpData in tmpRewardsList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    Rewards.Add(tmpModel);
                }
            }
        }
    }
}

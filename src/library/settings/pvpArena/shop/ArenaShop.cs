/*
 * Parses the arena shop: the CostItem list for a refresh and one ArenaShopLot per element of the
 * lots array, both kept in JSON order.
 */
namespace library.settings.pvpArena.shop {
    using System.Collections.Generic;
    using library.root;
    using library.settings.pvpArena.shop.shopLots;
    using utils.SimpleJSON;

    public class ArenaShop {
        public readonly List<CostItem> RefreshCost;
        public readonly List<ArenaShopLot> Lots;

        public ArenaShop(JSONNode config) {
            RefreshCost = new List<CostItem>();
            // refreshCost and lots are both read without presence checks, so the shop object is
            // expected to include both arrays.
            var tmpRefreshCostList = config["refreshCost"].AsArray;

            foreach (JSONNode tmpData in tmpRefreshCostList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    RefreshCost.Add(tmpModel);
                }
            }

            Lots = new List<ArenaShopLot>();
            // Lots are stored here in config order.
            var tmpLotsList = config["lots"].AsArray;

            foreach (JSONNode tmpData in tmpLotsList) {
                var tmpModel = new ArenaShopLot(tmpData);
                if (tmpModel != null) {
                    Lots.Add(tmpModel);
                }
            }
        }
    }
}

/*
 * One gold purchase option: GoldAmount is read as an int, and Cost lists the CostItem entries from
 * the cost array in order; an empty cost array leaves the lot with no cost entries.
 */
namespace library.settings.goldBuyCost.goldBuyCostLots {
    using System.Collections.Generic;
    using library.root;
    using utils.SimpleJSON;

    public class GoldBuyLot {
        public readonly int GoldAmount;
        public readonly List<CostItem> Cost;

        public GoldBuyLot(JSONNode config) {
            GoldAmount = config["goldAmount"].AsInt;
            Cost = new List<CostItem>();
            var tmpCostList = config["cost"].AsArray;

            foreach (JSONNode tmpData in tmpCostList) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    Cost.Add(tmpModel);
                }
            }
        }
    }
}

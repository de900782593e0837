/*
 * One food purchase option: FoodAmount is read as an int, and Cost lists the CostItem entries from
 * the cost array in order; an empty cost array leaves the lot with no cost entries.
 */
namespace library.settings.foodBuyCost.foodBuyCostLots {
    using System.Collections.Generic;
    using library.root;
    using utils.SimpleJSON;

    public class FoodBuyLot {
        public readonly int FoodAmount;
        public readonly List<CostItem> Cost;

        public FoodBuyLot(JSONNode config) {
            FoodAmount = config["foodAmount"].AsInt;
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

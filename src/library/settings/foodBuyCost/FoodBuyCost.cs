/*
 * Parses the food purchase table, turning each element of the lots array into a FoodBuyLot in
 * config order; lots is read without a presence check.
 */
namespace library.settings.foodBuyCost {
    using System.Collections.Generic;
    using library.settings.foodBuyCost.foodBuyCostLots;
    using utils.SimpleJSON;

    public class FoodBuyCost {
        public readonly List<FoodBuyLot> Lots;

        public FoodBuyCost(JSONNode config) {
            Lots = new List<FoodBuyLot>();
            var tmpLotsList = config["lots"].AsArray;

            foreach (JSONNode tmpData in tmpLotsList) {
                var tmpModel = new FoodBuyLot(tmpData);
                if (tmpModel != null) {
                    Lots.Add(tmpModel);
                }
            }
        }
    }
}

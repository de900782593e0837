/*
 * Parses the gold purchase table, turning each element of the lots array into a GoldBuyLot in
 * config order; lots is read without a presence check.
 */
namespace library.settings.goldBuyCost {
    using System.Collections.Generic;
    using library.settings.goldBuyCost.goldBuyCostLots;
    using utils.SimpleJSON;

    public class GoldBuyCost {
        public readonly List<GoldBuyLot> Lots;

        public GoldBuyCost(JSONNode config) {
            Lots = new List<GoldBuyLot>();
            var tmpLotsList = config["lots"].AsArray;

            foreach (JSONNode tmpData in tmpLotsList) {
                var tmpModel = new GoldBuyLot(tmpData);
                if (tmpModel != null) {
                    Lots.Add(tmpModel);
                }
            }
        }
    }
}

/*
 * One token purchase option: TokenAmount is read as an int, and Cost holds the CostItem entries
 * built from the cost array, in array order.
 */
namespace library.settings.arenaTokenBuyCost.arenaTokenBuyCostLots {
    using System.Collections.Generic;
    using library.root;
    using utils.SimpleJSON;

    public class TokenBuyLot {
        public readonly int TokenAmount;
        public readonly List<CostItem> Cost;

        public TokenBuyLot(JSONNode config) {
            TokenAmount = config["tokenAmount"].AsInt;
            Cost = new List<CostItem>();
            // A cost array with two entries yields two CostItems, so one lot's price can be made
            // of more than one entry.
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

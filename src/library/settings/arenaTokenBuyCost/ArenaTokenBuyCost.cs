/*
 * Parses the arena token purchase table: each element of the lots array becomes a TokenBuyLot, and
 * the lots stay in JSON order.
 */
namespace library.settings.arenaTokenBuyCost {
    using System.Collections.Generic;
    using library.settings.arenaTokenBuyCost.arenaTokenBuyCostLots;
    using utils.SimpleJSON;

    public class ArenaTokenBuyCost {
        public readonly List<TokenBuyLot> Lots;

        public ArenaTokenBuyCost(JSONNode config) {
            Lots = new List<TokenBuyLot>();
            // lots is read without a presence check, so the key is expected to be present.
            var tmpLotsList = config["lots"].AsArray;

            foreach (JSONNode tmpData in tmpLotsList) {
                var tmpModel = new TokenBuyLot(tmpData);
                if (tmpModel != null) {
                    Lots.Add(tmpModel);
                }
            }
        }
    }
}

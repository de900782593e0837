/*
 * Holds two CostItem lists read from the x1 and x10 arrays, each built one element at a time in
 * JSON order.
 */
namespace library.settings.coregame.inBattleCost {
    using System.Collections.Generic;
    using library.root;
    using utils.SimpleJSON;

    public class InBattleCost {
        public readonly List<CostItem> X1;
        public readonly List<CostItem> X10;

        public InBattleCost(JSONNode config) {
            X1 = new List<CostItem>();
            var tmpX1List = config["x1"].AsArray;

            foreach (JSONNode tmpData in tmpX1List) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    X1.Add(tmpModel);
                }
            }

            // X10 is read from its own key and is not derived from X1: an X1 cost of 5 gives an
            // X10 of 50 only if the config says so.
            X10 = new List<CostItem>();
            var tmpX10List = config["x10"].AsArray;

            foreach (JSONNode tmpData in tmpX10List) {
                var tmpModel = new CostItem(tmpData);
                if (tmpModel != null) {
                    X10.Add(tmpModel);
                }
            }
        }
    }
}

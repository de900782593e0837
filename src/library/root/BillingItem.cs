/*
 * Builds a billing catalog entry: an id, a store id, price and bonus floats, a default int, an
 * asset key, a marker enum, and a Reward parsed from its items.
 */
using library.reward;
using library.root.billingItem;
using utils.SimpleJSON;

namespace library.root
{
    public class BillingItem
    {
        public readonly int Id;
        public readonly string StoreId;
        public readonly float Price;
        public readonly Reward Reward;
        public readonly BillingItemMarker BillingItemMarker;
        public readonly float Bonus;
        public readonly int Default;
        public readonly string AssetKey;

        public BillingItem(JSONNode config)
        {
            Id = config["id"].AsInt;
            StoreId = config["storeId"].Value;
            Price = config["price"].AsFloat;
            Reward = new Reward(config["reward"]);
            // The marker string is matched to BillingItemMarker ignoring case, so any casing of a
            // member name works. A value that names no member throws ArgumentException, and the
            // entry is not built.
            BillingItemMarker = (BillingItemMarker)System.Enum.Parse( typeof(BillingItemMarker), (string) config["marker"], true );
            Bonus = config["bonus"].AsFloat;
            Default = (int)config["default"].AsInt;
            AssetKey = config["assetKey"].Value;
        }
    }
}

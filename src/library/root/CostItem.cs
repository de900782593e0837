/*
 * A cost as a type id and an amount, both read as ints; used here for stage unlock costs and promo
 * costs.
 */
using utils.SimpleJSON;

namespace library.root
{
    public class CostItem
    {
        public readonly int TypeId;
        public readonly int Amount;

        public CostItem(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}

/*
 * Holds a shop lot's price as a type id and an amount, both read as ints from the node.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.lotCost
{
    public class LotCost
    {
        public readonly int TypeId;
        public readonly int Amount;

        public LotCost(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}

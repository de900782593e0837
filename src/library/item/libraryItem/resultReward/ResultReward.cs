/*
 * Holds the reward a shop lot grants as a type id and an amount, the same shape as LotCost.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.resultReward
{
    public class ResultReward
    {
        public readonly int TypeId;
        public readonly int Amount;

        public ResultReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}

/*
 * Refillable requirement: a type id plus an amount condition read from the amount key through
 * ReqAmount.FromJSON, giving a fixed or interval amount.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemRefillable : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Amount;

        public RequirementsItemRefillable(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = ReqAmount.FromJSON(config["amount"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Refillable;
        }
    }
}

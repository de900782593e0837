/*
 * Resource requirement: a type id plus an amount condition, parsed by ReqAmount.FromJSON into a
 * fixed or interval amount; it reports RequirementsItemType.Resource.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemResource : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Amount;

        public RequirementsItemResource(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = ReqAmount.FromJSON(config["amount"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Resource;
        }
    }
}

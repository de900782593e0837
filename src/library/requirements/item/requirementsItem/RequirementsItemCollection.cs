/*
 * Collection requirement: a type id plus a level condition parsed by ReqAmount.FromJSON. That
 * parser yields a fixed or an interval amount and throws on any other type.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemCollection : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Level;

        public RequirementsItemCollection(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Level = ReqAmount.FromJSON(config["level"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Collection;
        }
    }
}

/*
 * Hero requirement: a type id with separate level and tier conditions. Both go through
 * ReqAmount.FromJSON, so a level or tier whose type is neither fixed nor interval makes
 * construction throw.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHero : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Level;
        public readonly ReqAmount Tier;

        public RequirementsItemHero(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Level = ReqAmount.FromJSON(config["level"]);
            Tier = ReqAmount.FromJSON(config["tier"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Hero;
        }
    }
}

/*
 * Hero tier requirement: a type id plus one tier condition, parsed by ReqAmount.FromJSON into a
 * fixed or interval amount; it reports RequirementsItemType.HeroTier.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroTier : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Tier;

        public RequirementsItemHeroTier(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Tier = ReqAmount.FromJSON(config["tier"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroTier;
        }
    }
}

/*
 * Hero tier count requirement: no type id, just a tier condition and a count condition. Each is
 * parsed by ReqAmount.FromJSON, which throws for any type other than fixed or interval.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroTierCount : RequirementsItem
    {
        public readonly ReqAmount Tier;
        public readonly ReqAmount Count;

        public RequirementsItemHeroTierCount(JSONNode config) : base(config)
        {
            Tier = ReqAmount.FromJSON(config["tier"]);
            Count = ReqAmount.FromJSON(config["count"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroTierCount;
        }
    }
}

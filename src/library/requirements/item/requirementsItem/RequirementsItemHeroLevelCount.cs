/*
 * Hero level count requirement: unlike HeroLevel it has no type id. It holds only a level
 * condition and a count condition, both parsed by ReqAmount.FromJSON as fixed or interval amounts.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroLevelCount : RequirementsItem
    {
        public readonly ReqAmount Level;
        public readonly ReqAmount Count;

        public RequirementsItemHeroLevelCount(JSONNode config) : base(config)
        {
            Level = ReqAmount.FromJSON(config["level"]);
            Count = ReqAmount.FromJSON(config["count"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroLevelCount;
        }
    }
}

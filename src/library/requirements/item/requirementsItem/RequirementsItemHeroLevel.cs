/*
 * Hero level requirement: a type id plus one level condition, which ReqAmount.FromJSON turns into
 * a fixed or interval amount. When built through RequirementsItem.FromJSON, Type holds heroLevel.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemHeroLevel : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Level;

        public RequirementsItemHeroLevel(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Level = ReqAmount.FromJSON(config["level"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.HeroLevel;
        }
    }
}

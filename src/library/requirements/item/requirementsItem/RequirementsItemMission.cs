/*
 * Mission requirement: a type id plus a completed condition read from the completed key through
 * ReqAmount.FromJSON, so it can be a fixed minimum or an interval.
 */
using library.requirements.sub;
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemMission : RequirementsItem
    {
        public readonly int TypeId;
        public readonly ReqAmount Completed;

        public RequirementsItemMission(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Completed = ReqAmount.FromJSON(config["completed"]);
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Mission;
        }
    }
}

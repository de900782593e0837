/*
 * Quest requirement: a type id and a state, both plain ints rather than ReqAmount values. The
 * state is therefore a single number, not a fixed or interval amount.
 */
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemQuest : RequirementsItem
    {
        public readonly int TypeId;
        public readonly int State;

        public RequirementsItemQuest(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            State = config["state"].AsInt;
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Quest;
        }
    }
}

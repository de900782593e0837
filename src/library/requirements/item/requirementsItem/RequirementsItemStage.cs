/*
 * Stage requirement: a type id and an unlocked value, both read as plain ints, so unlocked holds a
 * single number rather than a ReqAmount.
 */
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemStage : RequirementsItem
    {
        public readonly int TypeId;
        public readonly int Unlocked;

        public RequirementsItemStage(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Unlocked = config["unlocked"].AsInt;
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Stage;
        }
    }
}

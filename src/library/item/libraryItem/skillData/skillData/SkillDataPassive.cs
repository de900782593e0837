/*
 * Passive skill data adds a bonus id read as an int and reports SkillDataType.Passive;
 * SkillData.FromJSON builds it for the type passive.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData.skillData
{
    public class SkillDataPassive : SkillData
    {
        public readonly int BonusId;

        public SkillDataPassive(JSONNode config) : base(config)
        {
            BonusId = config["bonusId"].AsInt;
        }

        public override SkillDataType GetSkillDataType()
        {
            return SkillDataType.Passive;
        }
    }
}

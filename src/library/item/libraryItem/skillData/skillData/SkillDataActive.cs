/*
 * Active skill data carries only the inherited type string and reports SkillDataType.Active.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData.skillData
{
    public class SkillDataActive : SkillData
    {
        public SkillDataActive(JSONNode config) : base(config)
        {
        }
        public override SkillDataType GetSkillDataType()
        {
            return SkillDataType.Active;
        }
    }
}

/*
 * Skill trigger. It adds an integer Index from "index" to the base fields, which already carry
 * SkillTypeId, and reports InMissionTriggerType.Skill.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using utils.SimpleJSON;

    public class InMissionTriggerSkill : InMissionTrigger
    {
        public readonly int Index;
    
        public InMissionTriggerSkill(JSONNode config) : base(config)
        {
            Index = config["index"].AsInt;
        }
    
        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.Skill;
        }
    }
}

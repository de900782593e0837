/*
 * Trigger of kind End: it reads no extra keys and reports InMissionTriggerType.End.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using utils.SimpleJSON;

    public class InMissionTriggerEnd : InMissionTrigger
    {
        public InMissionTriggerEnd(JSONNode config) : base(config)
        {
        }
    
        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.End;
        }
    }
}

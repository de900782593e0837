/*
 * Trigger of kind Start: it reads no extra keys and reports InMissionTriggerType.Start.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using utils.SimpleJSON;

    public class InMissionTriggerStart : InMissionTrigger
    {
        public InMissionTriggerStart(JSONNode config) : base(config)
        {
        }
    
        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.Start;
        }
    }
}

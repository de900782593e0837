/*
 * Low-health trigger. It adds the TriggerThreshold and RequiredCap integers read from config
 * alongside the base trigger fields, and it reports InMissionTriggerType.LowHealth.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using utils.SimpleJSON;

    public class InMissionTriggerLowHealth : InMissionTrigger
    {
        public readonly int TriggerThreshold;
        public readonly int RequiredCap;
    
        public InMissionTriggerLowHealth(JSONNode config) : base(config)
        {
            TriggerThreshold = config["triggerThreshold"].AsInt;
            RequiredCap = config["requiredCap"].AsInt;
        }

        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.LowHealth;
        }
    }
}

/*
 * Trigger of kind Death. It adds an integer Id from the "id" key on top of the base trigger fields
 * and reports InMissionTriggerType.Death.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using utils.SimpleJSON;

    public class InMissionTriggerDeath : InMissionTrigger
    {
        public readonly int Id;
    
        public InMissionTriggerDeath(JSONNode config) : base(config)
        {
            Id = config["id"].AsInt;
        }
    
        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.Death;
        }
    }
}

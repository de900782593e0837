/*
 * Tutorial item of type inMission. Its trigger subclass is chosen by InMissionTrigger.FromJSON, so
 * an unknown trigger type throws and the item is never created.
 */
namespace library.tutorialItem.tutorialItem
{
    using library.tutorialItem.tutorialItem.trigger;
    using utils.SimpleJSON;

    public class TutorialItemInMission : TutorialItem
    {
        public readonly InMissionTrigger Trigger;
    
        public TutorialItemInMission(JSONNode config) : base(config)
        {
            Trigger = InMissionTrigger.FromJSON(config["trigger"]);
        }
    
        public override TutorialItemType GetTutorialItemType()
        {
            return TutorialItemType.InMission;
        }
    }
}

/*
 * Tutorial item of type afterMissionLose. It adds no fields to the base parse and only reports
 * TutorialItemType.AfterMissionLose.
 */
namespace library.tutorialItem.tutorialItem
{
    using utils.SimpleJSON;

    public class TutorialItemAfterMissionLose : TutorialItem
    {
        public TutorialItemAfterMissionLose(JSONNode config) : base(config)
        {
            
        }
    
        public override TutorialItemType GetTutorialItemType()
        {
            return TutorialItemType.AfterMissionLose;
        }
    }
}

namespace library.tutorialItem.tutorialItem
{
    using library.tutorialItem.tutorialItem.trigger;
    using utils.SimpleJSON;

    /// <summary>
    /// Tutorial item of type afterMission. Besides the base fields it holds an AfterMissionTrigger
    /// built from the "trigger" node, and it reports TutorialItemType.AfterMission.
    /// </summary>
    public class TutorialItemAfterMission : TutorialItem
    {
        public readonly AfterMissionTrigger Trigger;
    
        public TutorialItemAfterMission(JSONNode config) : base(config)
        {
            Trigger = new AfterMissionTrigger(config["trigger"]);
        }
    
        public override TutorialItemType GetTutorialItemType()
        {
            return TutorialItemType.AfterMission;
        }
    }
}

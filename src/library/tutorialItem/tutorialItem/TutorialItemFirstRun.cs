/*
 * Tutorial item of type firstRun: base fields only, reporting TutorialItemType.FirstRun.
 */
namespace library.tutorialItem.tutorialItem
{
    using utils.SimpleJSON;

    public class TutorialItemFirstRun : TutorialItem
    {
        public TutorialItemFirstRun(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemType GetTutorialItemType()
        {
            return TutorialItemType.FirstRun;
        }
    }
}

/*
 * Tutorial action of type runAutoPilot. It carries only the base order, type and sKey fields and
 * reports TutorialItemActionsType.RunAutoPilot.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsRunAutoPilot : TutorialItemActions
    {
        public TutorialItemActionsRunAutoPilot(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.RunAutoPilot;
        }
    }
}

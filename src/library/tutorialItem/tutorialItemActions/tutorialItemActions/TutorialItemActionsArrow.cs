/*
 * Tutorial action of type arrow. It carries only the base order, type and sKey fields and reports
 * TutorialItemActionsType.Arrow.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsArrow : TutorialItemActions
    {
        public TutorialItemActionsArrow(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Arrow;
        }
    }
}

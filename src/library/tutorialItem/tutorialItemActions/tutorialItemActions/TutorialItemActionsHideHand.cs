/*
 * Tutorial action of type hideHand. It carries only the base order, type and sKey fields and
 * reports TutorialItemActionsType.HideHand.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsHideHand : TutorialItemActions
    {
        public TutorialItemActionsHideHand(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.HideHand;
        }
    }
}

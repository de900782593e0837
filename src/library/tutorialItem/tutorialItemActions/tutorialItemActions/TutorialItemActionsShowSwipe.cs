/*
 * Tutorial action of type showSwipe. It carries only the base order, type and sKey fields and
 * reports TutorialItemActionsType.ShowSwipe.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsShowSwipe : TutorialItemActions
    {
        public TutorialItemActionsShowSwipe(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.ShowSwipe;
        }
    }
}

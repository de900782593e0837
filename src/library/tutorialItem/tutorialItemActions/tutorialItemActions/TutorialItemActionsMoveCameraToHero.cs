/*
 * Tutorial action of type moveCameraToHero. It reads no coordinates, only the base order, type and
 * sKey fields, and reports TutorialItemActionsType.MoveCameraToHero.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsMoveCameraToHero : TutorialItemActions
    {
        public TutorialItemActionsMoveCameraToHero(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.MoveCameraToHero;
        }
    }
}

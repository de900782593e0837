/*
 * Tutorial action of type immortal. It carries only the base order, type and sKey fields and
 * reports TutorialItemActionsType.Immortal.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsImmortal : TutorialItemActions
    {
        public TutorialItemActionsImmortal(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Immortal;
        }
    }
}

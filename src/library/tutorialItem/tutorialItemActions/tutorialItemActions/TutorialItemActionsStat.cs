/*
 * Tutorial action of type stat. It carries only the base order, type and sKey fields and reports
 * TutorialItemActionsType.Stat.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsStat : TutorialItemActions
    {
        public TutorialItemActionsStat(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Stat;
        }
    }
}

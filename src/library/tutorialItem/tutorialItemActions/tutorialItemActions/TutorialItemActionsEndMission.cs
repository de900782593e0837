/*
 * Tutorial action of type endMission. It carries only the base order, type and sKey fields and
 * reports TutorialItemActionsType.EndMission.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsEndMission : TutorialItemActions
    {
        public TutorialItemActionsEndMission(JSONNode config) : base(config)
        {
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.EndMission;
        }
    }
}

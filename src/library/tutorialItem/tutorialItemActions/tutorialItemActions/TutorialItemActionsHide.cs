/*
 * Tutorial action of type hide. It adds an integer Id from "id" to the base fields and reports
 * TutorialItemActionsType.Hide.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsHide : TutorialItemActions
    {
        public readonly int Id;
        
        public TutorialItemActionsHide(JSONNode config) : base(config)
        {
            Id = config["id"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Hide;
        }
    }
}

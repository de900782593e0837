/*
 * Tutorial action of type wait. It adds an integer Ms, read from "ms", to the base fields and
 * reports TutorialItemActionsType.Wait.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsWait : TutorialItemActions
    {
        public readonly int Ms;
        
        public TutorialItemActionsWait(JSONNode config) : base(config)
        {
            Ms = config["ms"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Wait;
        }
    }
}

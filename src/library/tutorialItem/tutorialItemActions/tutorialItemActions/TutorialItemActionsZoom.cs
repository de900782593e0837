/*
 * Tutorial action of type zoom. It adds a Normal flag, read with AsBool from "normal", to the base
 * fields and reports TutorialItemActionsType.Zoom.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsZoom : TutorialItemActions
    {
        public readonly bool Normal;
        
        public TutorialItemActionsZoom(JSONNode config) : base(config)
        {
            Normal = config["normal"].AsBool;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Zoom;
        }
    }
}

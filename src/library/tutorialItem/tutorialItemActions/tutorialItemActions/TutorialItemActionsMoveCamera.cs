/*
 * Tutorial action of type moveCamera. It adds a target position X, Y, read as integers, to the
 * base fields and reports TutorialItemActionsType.MoveCamera.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsMoveCamera : TutorialItemActions
    {
        public readonly int X;
        public readonly int Y;
    
        public TutorialItemActionsMoveCamera(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.MoveCamera;
        }
    }
}

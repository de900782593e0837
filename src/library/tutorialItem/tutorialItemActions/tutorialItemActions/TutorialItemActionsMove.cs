/*
 * Tutorial action of type move. It adds an integer Id and a target position X, Y to the base
 * fields and reports TutorialItemActionsType.Move.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsMove : TutorialItemActions
    {
        public readonly int Id;
        public readonly int X;
        public readonly int Y;
        
        public TutorialItemActionsMove(JSONNode config) : base(config)
        {
            Id = config["id"].AsInt;
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Move;
        }
    }
}

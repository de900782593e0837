/*
 * Tutorial action of type showHand. It adds a position X, Y, read as integers, to the base fields
 * and reports TutorialItemActionsType.ShowHand.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsShowHand : TutorialItemActions
    {
        public readonly int X;
        public readonly int Y;
        
        public TutorialItemActionsShowHand(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.ShowHand;
        }
    }
}

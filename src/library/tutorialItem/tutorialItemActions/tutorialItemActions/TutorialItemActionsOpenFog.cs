/*
 * Tutorial action of type openFog. It adds a centre X, Y and an integer Radius to the base fields
 * and reports TutorialItemActionsType.OpenFog.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsOpenFog : TutorialItemActions
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Radius;
    
        public TutorialItemActionsOpenFog(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            Radius = config["radius"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.OpenFog;
        }
    }
}

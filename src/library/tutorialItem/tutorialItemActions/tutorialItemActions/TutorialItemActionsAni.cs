/*
 * Tutorial action of type ani. It holds a map position X, Y and an asset key string, read after
 * the base fields, and reports TutorialItemActionsType.Ani.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsAni : TutorialItemActions
    {
        public readonly int X;
        public readonly int Y;
        public readonly string AssetKey;
    
        public TutorialItemActionsAni(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            AssetKey = config["assetKey"].Value;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Ani;
        }
    }
}

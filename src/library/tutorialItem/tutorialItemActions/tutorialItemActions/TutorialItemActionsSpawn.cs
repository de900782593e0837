/*
 * Spawn tutorial action. It reads an asset key, an integer Id, a position X, Y, a Radius and
 * Damage, Armor and Health values, on top of the base fields, and reports
 * TutorialItemActionsType.Spawn.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsSpawn : TutorialItemActions
    {
        public readonly string AssetKey;
        public readonly int Id;
        public readonly int X;
        public readonly int Y;
        public readonly int Radius;
        public readonly int Damage;
        public readonly int Armor;
        public readonly int Health;
    
        /// <summary>
        /// Every key is read unconditionally; for a key that is absent, each field keeps whatever
        /// AsInt or Value yields for it.
        /// </summary>
        public TutorialItemActionsSpawn(JSONNode config) : base(config)
        {
            AssetKey = config["assetKey"].Value;
            Id = config["id"].AsInt;
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            Radius = config["radius"].AsInt;
            Damage = config["damage"].AsInt;
            Armor = config["armor"].AsInt;
            Health = config["health"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Spawn;
        }
    }
}

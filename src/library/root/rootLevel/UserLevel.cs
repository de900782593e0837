/*
 * Maps one level row from JSON onto five ints: the level number, its experience value and three
 * stats, each read with AsInt and stored unchanged.
 */
namespace library.root.rootLevel {
    using utils.SimpleJSON;

    public class UserLevel {
        public readonly int Level;
        public readonly int Experience;
        public readonly int Stamina;
        public readonly int Agility;
        public readonly int Strength;

        public UserLevel(JSONNode config) {
            Level = config["level"].AsInt;
            Experience = config["experience"].AsInt;
            Stamina = config["stamina"].AsInt;
            Agility = config["agility"].AsInt;
            Strength = config["strength"].AsInt;
        }
    }
}

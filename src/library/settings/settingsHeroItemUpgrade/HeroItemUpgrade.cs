/*
 * Per-level hero item upgrade settings parsed from JSON. Chance is read as a float, while level,
 * gold and ruby are integers, all stored once in readonly fields.
 */
namespace library.settings.settingsHeroItemUpgrade
{
    using utils.SimpleJSON;

    public class HeroItemUpgrade
    {
        public readonly int Level;
        public readonly float Chance;
        public readonly int Gold;
        public readonly int Ruby;
    
        public HeroItemUpgrade(JSONNode config)
        {
            Level = config["level"].AsInt;
            Chance = config["chance"].AsFloat;
            Gold = config["gold"].AsInt;
            Ruby = config["ruby"].AsInt;
        }
    }
}

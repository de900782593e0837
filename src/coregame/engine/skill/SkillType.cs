/*
 * Skill kinds with None at 0 as the default. The other values follow the declared order, so
 * Lightning ends at 12.
 */
using coregame.engine.mapobject;

namespace coregame.engine.skill
{
    public enum SkillType
    {
        None,
        Kidd,
        Heal,
        Napalm,
        Barrel,
        Armor,
        Ram,
        Sniper,
        Tripleshot,
        Shaman,
        Doctor,
        Axe,
        Lightning

    }
}

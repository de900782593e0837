/*
 * Custom event kinds for arena attack and arena defense set, explicitly numbered 0 and 1.
 */
namespace library.eventCondition.eventCondition.custom
{
    public enum CustomType
    {
        ArenaAttack = 0,
        ArenaDefenseSet = 1,
    }
}

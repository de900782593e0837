/*
 * Four boost kinds, numbered 0 to 3 by default in the order they are declared.
 */
namespace coregame.engine.boost
{
    public enum BoostType
    {
        ExtraArmor,
        Stun,
        Fire,
        Shaman
    }
}

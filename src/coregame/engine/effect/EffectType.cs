/*
 * Two effect kinds, heal and explosion, numbered 0 and 1 by default.
 */
namespace coregame.engine.effect
{
    public enum EffectType
    {
        Heal,
        Explosion
    }
}

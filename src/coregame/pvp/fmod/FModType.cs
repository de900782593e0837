/*
 * Modifier kinds with names like BoostType, but Stun and Fire swap positions, so converting
 * between them by number does not match names.
 */
using coregame.engine.boost;

namespace coregame.pvp.fmod
{
    public enum FModType
    {
        Armor,
        Fire,
        Stun,
        Shaman
    }
}

/*
 * Character status effects, with None at 0 as the default value.
 */
namespace coregame.engine.mapobject
{
    public enum CharacterEffect
    {
        None,
        Stun,
        Fire,
        Armor
    }
}

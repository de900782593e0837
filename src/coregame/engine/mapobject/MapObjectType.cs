/*
 * Kinds of object placed on the map, numbered by default in declared order: Hero is 0, which is
 * also the default, and Fighter is 14 at the end.
 */
namespace coregame.engine.mapobject
{
    public enum MapObjectType
    {
        Hero,
        Monster,
        Boss,
        Trap,
        Potion,
        MissionItem,
        Fountain,
        Net,
        Box,
        Npc,
        Collectable,
        Chest,
        Barrel,
        Teleport,
        Fighter,
    }
}

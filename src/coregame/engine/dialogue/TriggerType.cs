/*
 * Three dialogue trigger kinds: show, health and tile, with Show at zero.
 */
namespace coregame.engine.dialogue
{
    public enum TriggerType
    {
        Show,
        Health,
        Tile
    }
}

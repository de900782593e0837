/*
 * Two terrain kinds, Wall and Sea, with Wall as the zero default.
 */
namespace coregame.model.tile
{
    public enum TerrainType
    {
        Wall,
        Sea
    }
}

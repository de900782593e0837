/*
 * Int-backed enum of five resolution tiers, numbered 0 through 4 in the order listed.
 */
namespace ui.resolution
{
    public enum ResolutionList : int
    {
        Hd = 0x0,
        iHd = 0x1,
        Xhd = 0x2,
        Xxhd = 0x3,
        Xxxhd = 0x4
    }
}

/*
 * Int-backed enum with two values: InVillage is 0 and InMap is 1.
 */
namespace ui.layout
{
    public enum NavigationKind : int
    {
        InVillage = 0x0,
        InMap = 0x1
    }
}

/*
 * The same three names as HeroPirateClass in the same order, so both number them 0 to 2.
 */
namespace library.item.libraryItem.heroItem
{
    public enum HeroEquipType
    {
        Warrior, Range, Support
    }
}

/*
 * Three hero classes, Warrior, Range and Support, numbered 0 to 2 by default.
 */
namespace library.item.libraryItem.hero
{
    public enum HeroPirateClass
    {
        Warrior, Range, Support
    }
}

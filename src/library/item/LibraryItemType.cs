/*
 * Library item categories, numbered 0 through 12 by default in declared order, from Quest to
 * StageSlot.
 */
namespace library.item
{
    public enum LibraryItemType
    {
        Quest, Achievement, Bonus,
        Hero, HeroItem, HeroSkill,
        Resource, Refillable,
        Shop,
        Mission, Collection,
        Stage, StageSlot
    }
}

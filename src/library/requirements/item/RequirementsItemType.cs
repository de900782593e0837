/*
 * Requirement item kinds with explicit values 0 to 10, which keep each number fixed if the members
 * are reordered.
 */
namespace library.requirements.item
{
    public enum RequirementsItemType
    {
        Resource = 0,
        HeroLevel = 1,
        HeroTier = 2,
        HeroTierCount = 3,
        HeroLevelCount = 4,
        Hero = 5,
        Collection = 6,
        Refillable = 7,
        Mission = 8,
        Stage = 9,
        Quest = 10,
    }
}

/*
 * Completion event kinds with explicit numbers 0 to 6, so stored values survive a reordering of
 * the members.
 */
namespace library.eventCondition.eventCondition.complete
{
    public enum CompleteType
    {
        Mission = 0,
        SkillUpgrade = 1,
        HeroTierUpgrade = 2,
        Level = 3,
        HeroLevel = 4,
        CollectionLevel = 5,
        Craft = 6,
    }
}

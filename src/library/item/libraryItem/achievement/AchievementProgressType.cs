/*
 * Two achievement progress modes, Set and Append, numbered 0 and 1 by default.
 */
namespace library.item.libraryItem.achievement
{
    public enum AchievementProgressType
    {
        Set, Append
    }
}

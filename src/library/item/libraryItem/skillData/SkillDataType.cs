/*
 * Skill data kinds, with Active at 0 and Passive at 1.
 */
namespace library.item.libraryItem.skillData
{
    public enum SkillDataType
    {
        Active, Passive
    }
}

/*
 * Core game event kinds, Kill and Skill, explicitly numbered 0 and 1.
 */
namespace library.eventCondition.eventCondition.coregame
{
    public enum CoregameType
    {
        Kill = 0,
        Skill = 1,
    }
}

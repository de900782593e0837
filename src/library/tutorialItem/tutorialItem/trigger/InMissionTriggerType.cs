/*
 * Six in-mission trigger kinds, numbered from Start at 0 through Death at 5.
 */
namespace library.tutorialItem.tutorialItem.trigger
{
    public enum InMissionTriggerType
    {
        Start,
        Skill,
        End,
        Tile,
        LowHealth,
        Death
    }
}

/*
 * Four tutorial item kinds, with AfterMission at 0 as the default.
 */
namespace library.tutorialItem
{
    public enum TutorialItemType
    {
        AfterMission,
        FirstRun,
        AfterMissionLose,
        InMission
    }
}

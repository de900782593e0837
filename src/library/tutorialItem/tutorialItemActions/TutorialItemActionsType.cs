/*
 * Tutorial action kinds, numbered by default in declared order from Metagame at 0 to Move at 21.
 * Inserting a member shifts the number of every member after it.
 */
namespace library.tutorialItem.tutorialItemActions
{
    public enum TutorialItemActionsType
    {
        Metagame,
        OpenFog,
        Stat,
        HandSkill,
        Ani,
        ShowHand,
        ShowSwipe,
        Immortal,
        Arrow,
        EndMission,
        HideHand,
        Wait,
        Zoom,
        Spawn,
        MoveCamera,
        RunAutoPilot,
        Hide,
        Attack,
        MoveCameraToHero,
        UseSkill,
        Dialogue,
        Move
    }
}

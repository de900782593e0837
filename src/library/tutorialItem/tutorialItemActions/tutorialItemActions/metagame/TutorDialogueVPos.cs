/*
 * Three vertical position choices: Default at 0, then Top and Bottom.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame
{
    public enum TutorDialogueVPos
    {
        Default, Top, Bottom
    }
}

/*
 * The same Collect and Total members, numbered 0 and 1, as QuestCompleteType.
 */
namespace library.questComplete.questComplete
{
    public enum CompleteType
    {
        Collect,
        Total
    }
}

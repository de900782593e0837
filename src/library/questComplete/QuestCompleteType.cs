/*
 * Quest completion kinds Collect and Total, numbered 0 and 1 by default.
 */
namespace library.questComplete
{
    public enum QuestCompleteType
    {
        Collect,
        Total
    }
}

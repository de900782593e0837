/*
 * Event kinds with explicit numbers, Spend at 0 through Custom at 5, which stay fixed if the
 * members are reordered.
 */
namespace library.eventCondition.eventCondition
{
    public enum EventConditionEvents
    {
        Spend = 0,
        Earn = 1,
        Complete = 2,
        Facebook = 3,
        Coregame = 4,
        Custom = 5
    }
}

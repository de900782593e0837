/*
 * Earn event kinds, Resource and Refillable, explicitly numbered 0 and 1.
 */
namespace library.eventCondition.eventCondition.earn
{
    public enum EarnType
    {
        Resource = 0,
        Refillable = 1,
    }
}

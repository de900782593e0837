/*
 * Requirement amount kinds, with Fixed at 0 and Interval at 1.
 */
namespace library.requirements.sub
{
    public enum ReqAmountType
    {
        Fixed, Interval
    }
}

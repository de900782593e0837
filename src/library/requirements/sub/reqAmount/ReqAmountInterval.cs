/*
 * Interval amount with optional bounds. Min and Max stay null when their key is absent, so {"min":
 * 3} gives Min 3 and Max null. A bound of 0 therefore stays distinct from a missing bound.
 */
using utils.SimpleJSON;

namespace library.requirements.sub.reqAmount
{
    public class ReqAmountInterval : ReqAmount
    {
        public readonly int? Min;
        public readonly int? Max;
        
        public ReqAmountInterval(JSONNode config) : base(config)
        {
            if (config["min"] != null)
            {
                Min = config["min"].AsInt;
            }
            
            if (config["max"] != null)
            {
                Max = config["max"].AsInt;
            }
        }
        
        public override ReqAmountType GetReqAmountType()
        {
            return ReqAmountType.Interval;
        }
    }
}

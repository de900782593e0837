/*
 * Reads one int from the amount key and reports ReqAmountType.Fixed; ReqAmount.FromJSON builds it
 * for the type fixed.
 */
using utils.SimpleJSON;

namespace library.requirements.sub.reqAmount
{
    /// <summary>
    /// A minimum required amount.
    /// </summary>
    public class ReqAmountFixed : ReqAmount
    {
        public readonly int Amount;

        public ReqAmountFixed(JSONNode config) : base(config)
        {
            Amount = config["amount"].AsInt;
        }
        
        public override ReqAmountType GetReqAmountType()
        {
            return ReqAmountType.Fixed;
        }
    }
}

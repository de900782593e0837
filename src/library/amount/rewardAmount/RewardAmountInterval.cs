/*
 * Reads an interval reward amount as integer Min and Max bounds from the config's "min" and "max"
 * fields, reported as Interval.
 */
using utils.SimpleJSON;

namespace library.amount.rewardAmount {
public class RewardAmountInterval : RewardAmount {
	public readonly int Min;
	public readonly int Max;
	
	
	public RewardAmountInterval(JSONNode config) : base(config) {
		Min = config["min"].AsInt;
		Max = config["max"].AsInt;
	}

	public override RewardAmountType GetRewardAmountType() {
		return RewardAmountType.Interval;
	}
}
}

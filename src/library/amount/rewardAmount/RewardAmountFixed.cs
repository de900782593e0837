/*
 * Reads a fixed reward amount, the config's "value" field as an integer, reported to callers as
 * RewardAmountType.Fixed.
 */
using utils.SimpleJSON;

namespace library.amount.rewardAmount {
public class RewardAmountFixed : RewardAmount {
	public readonly int Value;
	
	
	public RewardAmountFixed(JSONNode config) : base(config) {
		Value = config["value"].AsInt;
	}

	public override RewardAmountType GetRewardAmountType() {
		return RewardAmountType.Fixed;
	}
}
}

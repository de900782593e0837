/*
 * Parses a reward amount config into one of four subclasses chosen by its "type" string; each
 * subclass constructor passes the node to the base, which stores that same string in Type.
 */
using library.amount.rewardAmount;
using utils.SimpleJSON;
using System;

namespace library.amount {
public abstract class RewardAmount {
	public readonly string Type;
	public abstract RewardAmountType GetRewardAmountType();

	public RewardAmount(JSONNode config) {
		Type = config["type"].Value;
	}

	public static RewardAmount FromJSON(JSONNode config) {
		string type = config["type"].Value;
		switch (type) {
			case "fixed":
			return new RewardAmountFixed(config);
			case "values":
			return new RewardAmountValues(config);
			case "chanced":
			return new RewardAmountChanced(config);
			case "interval":
			return new RewardAmountInterval(config);
			default:
			// Matching is case-sensitive, so any other spelling, such as "Fixed", lands here and
			// throws.
			throw new ArgumentOutOfRangeException("Unknown type: " + type);
		}
	}
}
}

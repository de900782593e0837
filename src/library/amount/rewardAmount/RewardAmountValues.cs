/*
 * Reads a reward amount listing explicit integer options: each element of the "values" array is
 * converted with AsInt and appended to Values in array order, so duplicates stay.
 */
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.amount.rewardAmount {
public class RewardAmountValues : RewardAmount {
	public readonly List<int> Values;
	
	
	public RewardAmountValues(JSONNode config) : base(config) {
		Values = new List<int>();
		JSONArray valuesJSON = config["values"].AsArray;
		foreach (JSONNode valueJSON in valuesJSON) {
			int value = valueJSON.AsInt;
			Values.Add(value);
		}
	}

	public override RewardAmountType GetRewardAmountType() {
		return RewardAmountType.Values;
	}
}
}

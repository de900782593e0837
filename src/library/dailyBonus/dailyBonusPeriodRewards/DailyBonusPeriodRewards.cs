/*
 * Pairs an integer reward id with a float multiplier, one entry of a daily bonus period's rewards.
 */
using utils.SimpleJSON;

namespace library.dailyBonus.dailyBonusPeriodRewards {
public class DailyBonusPeriodRewards {
	public readonly int RewardId;
	public readonly float Multiply;
	
	
	public DailyBonusPeriodRewards(JSONNode config) {
		RewardId = config["rewardId"].AsInt;
		Multiply = config["multiply"].AsFloat;
	}
}
}

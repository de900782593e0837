/*
 * Reads one daily bonus period: an integer Id plus a Rewards list built from the "rewards" array,
 * each element giving a reward id and a float multiplier, kept in array order.
 */
using library.dailyBonus.dailyBonusPeriodRewards;
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.dailyBonus {
public class DailyBonusPeriod {
	public readonly int Id;
	public readonly List<DailyBonusPeriodRewards> Rewards;
	
	
	public DailyBonusPeriod(JSONNode config) {
		Id = config["id"].AsInt;
		Rewards = new List<DailyBonusPeriodRewards>();
		JSONArray rewardsJSON = config["rewards"].AsArray;
		foreach (JSONNode configJSON in rewardsJSON) {
			DailyBonusPeriodRewards reward = new DailyBonusPeriodRewards(configJSON);
			if (reward != null) {
				Rewards.Add(reward);
			}
		}
	}
}
}

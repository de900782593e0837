/*
 * Reads a daily bonus reward entry: its Id, a RewardId, the integer Levels it lists, and an
 * optional list of typed reward amounts. Levels are read unconditionally, while Rewards depends on
 * a "rewards" entry.
 */
using library.dailyBonus.dailyBonusRewardRewards;
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.dailyBonus {
public class DailyBonusReward {
	public readonly int Id;
	public readonly int RewardId;
	public readonly List<int> Levels;
	public readonly List<DailyBonusRewardRewards> Rewards;
	
	
	public DailyBonusReward(JSONNode config) {
		Id = config["id"].AsInt;
		RewardId = config["rewardId"].AsInt;
		Levels = new List<int>();
		JSONArray levelsJSON = config["levels"].AsArray;
		foreach (JSONNode levelJSON in levelsJSON) {
			int level = levelJSON.AsInt;
			Levels.Add(level);
		}
		Rewards = new List<DailyBonusRewardRewards>();
		// When the lookup compares equal to null the array is skipped and Rewards stays an empty
		// list rather than null, so callers can iterate it without a check.
		if (config["rewards"] != null) {
			JSONArray rewardsJSON = config["rewards"].AsArray;
			foreach (JSONNode rewardJSON in rewardsJSON) {
				DailyBonusRewardRewards reward = new DailyBonusRewardRewards(rewardJSON);
				if (reward != null) {
					Rewards.Add(reward);
				}
			}
		}
	}
}
}

/*
 * Reads a mission item: float X and Y coordinates, an integer Repeatable, map and stage ids, two
 * extra asset keys, ranged rewards, goals, the cost of each attempt, and requirements. The three
 * lists are each filled from their JSON arrays in order, and Requirements is built last from the
 * nested requirements node.
 */
using utils.SimpleJSON;
using library.rangedReward;
using System.Collections.Generic;
using library.item.libraryItem.missionGoals;
using library.root;
using library.requirements;

namespace library.item.libraryItem {
public class LibraryItemMission : LibraryItem {
	public readonly float X;
	public readonly float Y;
	public readonly int Repeatable;
	public readonly int MapId;
	public readonly string AssetKeyNpc;
	public readonly string AssetKeyIcon;
	public readonly int StageId;
	public readonly List<RangedReward> Rewards;
	public readonly List<MissionGoal> Goals;
	public readonly List<CostItem> AttemptCost;
	public readonly Requirements Requirements;
	
	
	public LibraryItemMission(JSONNode config) : base(config) {
		X = config["x"].AsFloat;
		Y = config["y"].AsFloat;
		// Repeatable is kept as an integer, not a bool, so any number the config gives survives.
		Repeatable = config["repeatable"].AsInt;
		MapId = config["mapId"].AsInt;
		// These asset keys are separate from the base AssetKey read in LibraryItem.
		AssetKeyNpc = config["assetKeyNpc"].Value;
		AssetKeyIcon = config["assetKeyIcon"].Value;
		StageId = config["stageId"].AsInt;
		Rewards = new List<RangedReward>();
		JSONArray rewardsJSON = config["rewards"].AsArray;
		foreach (JSONNode configJSON in rewardsJSON) {
			// RangedReward, MissionGoal and CostItem each parse one array element; an exception in
			// any of them aborts the whole mission.
			RangedReward rewardItem = new RangedReward(configJSON);
			if (rewardItem != null) {
				Rewards.Add(rewardItem);
			}
		}
		Goals = new List<MissionGoal>();
		JSONArray goalsJSON = config["goals"].AsArray;
		foreach (JSONNode configJSON in goalsJSON) {
			MissionGoal goal = new MissionGoal(configJSON);
			if (goal != null) {
				Goals.Add(goal);
			}
		}
		AttemptCost = new List<CostItem>();
		JSONArray attemptCostJSON = config["attemptCost"].AsArray;
		foreach (JSONNode configJSON in attemptCostJSON) {
			CostItem costItem = new CostItem(configJSON);
			if (costItem != null) {
				AttemptCost.Add(costItem);
			}
		}
		Requirements = new Requirements(config["requirements"]);
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.Mission;
	}
}
}

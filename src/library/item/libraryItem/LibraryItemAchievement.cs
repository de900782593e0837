/*
 * Reads an achievement item: a progress type parsed from "progressType", an ordered list of levels
 * each with a progress value and a reward, and a list of event conditions.
 */
using library.item.libraryItem.achievementLevels;
using library.eventCondition;
using utils.SimpleJSON;
using System;
using System.Collections.Generic;

namespace library.item.libraryItem {
public class LibraryItemAchievement : LibraryItem {
	public readonly library.item.libraryItem.achievement.AchievementProgressType AchievementProgressType;
	public readonly List<AchievementLevel> Levels;
	public readonly List<EventCondition> Conditions;

	public LibraryItemAchievement(JSONNode config) : base(config) {
		// Case-insensitive parse; an unknown name throws before any level is read.
		AchievementProgressType = (library.item.libraryItem.achievement.AchievementProgressType) Enum.Parse(typeof(library.item.libraryItem.achievement.AchievementProgressType), config["progressType"], true);
		Levels = new List<AchievementLevel>();
		JSONArray levelsJSON = config["levels"].AsArray;
		foreach (JSONNode configJSON in levelsJSON) {
			AchievementLevel level = new AchievementLevel(configJSON);
			if (level != null) {
				Levels.Add(level);
			}
		}
		Conditions = new List<EventCondition>();
		JSONArray conditionsJSON = config["conditions"].AsArray;
		foreach (JSONNode configJSON in conditionsJSON) {
			// FromJSON throws on an unknown event string, which propagates out of this constructor
			// and so out of LibraryItem.FromJSON for the whole item.
			EventCondition eventCondition = EventCondition.FromJSON(configJSON);
			if (eventCondition != null) {
				Conditions.Add(eventCondition);
			}
		}
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.Achievement;
	}
}
}

/*
 * Reads a hero skill item: the hero tier and hero id it belongs to, per-level float parameter
 * lists, a parameter count, an energy capacity and skill data.
 */
using library.item.libraryItem.heroSkillLevels;
using library.item.libraryItem.skillData;
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.item.libraryItem {
public class LibraryItemHeroSkill : LibraryItem {
	public readonly int HeroTier;
	public readonly int HeroId;
	public readonly List<HeroSkillLevels> Levels;
	public readonly int ParamsCount;
	public readonly int EnergyCapacity;
	public readonly SkillData SkillData;

	public LibraryItemHeroSkill(JSONNode config) : base(config) {
		HeroTier = config["heroTier"].AsInt;
		HeroId = config["heroId"].AsInt;
		Levels = new List<HeroSkillLevels>();
		JSONArray levelsJSON = config["levels"].AsArray;
		foreach (JSONNode configJSON in levelsJSON) {
			HeroSkillLevels level = new HeroSkillLevels(configJSON);
			if (level != null) {
				Levels.Add(level);
			}
		}
		// ParamsCount is read as given and is not compared with the length of any level's Params
		// list.
		ParamsCount = config["paramsCount"].AsInt;
		EnergyCapacity = config["energyCapacity"].AsInt;
		// SkillData is built by its own FromJSON from the nested skillData node, after all other
		// fields are set.
		SkillData = SkillData.FromJSON(config["skillData"]);
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.HeroSkill;
	}
}
}

/*
 * Reads a hero item: its pirate class, attribute storage, levels with experience and requirements,
 * cost, tiers with upgrade costs and skill ids, a sort key and string tags. Every list keeps its
 * JSON array order.
 */
using library.item.libraryItem.hero;
using library.item.libraryItem.attributes;
using library.item.libraryItem.heroLevels;
using utils.SimpleJSON;
using System;
using System.Collections.Generic;
using library.root;
using library.item.libraryItem.heroTiers;

namespace library.item.libraryItem {
public class LibraryItemHero : LibraryItem {
	public readonly HeroPirateClass HeroPirateClass;
	public readonly HeroAttributeStorage Attributes;
	public readonly List<HeroLevel> Levels;
	public readonly List<CostItem> Cost;
	public readonly List<HeroTier> Tiers;
	public readonly int Sorting;
	public readonly List<string> Tag;

	public LibraryItemHero(JSONNode config) : base(config) {
		// The class enum is parsed first and case-insensitively, so an unknown class name throws
		// before any list is built.
		HeroPirateClass = (HeroPirateClass) Enum.Parse(typeof(HeroPirateClass), config["pirateClass"], true);
		// The attributes node is handed over whole; HeroAttributeStorage reads its eight float
		// fields.
		Attributes = new HeroAttributeStorage(config["attributes"]);
		Levels = new List<HeroLevel>();
		JSONArray levelsJSON = config["levels"].AsArray;
		foreach (JSONNode configJSON in levelsJSON) {
			HeroLevel level = new HeroLevel(configJSON);
			if (level != null) {
				Levels.Add(level);
			}
		}
		// Cost uses the same CostItem shape as each tier's UpgradeCost and a mission's
		// AttemptCost.
		Cost = new List<CostItem>();
		JSONArray costJSON = config["cost"].AsArray;
		foreach (JSONNode configJSON in costJSON) {
			CostItem costItem = new CostItem(configJSON);
			if (costItem != null) {
				Cost.Add(costItem);
			}
		}
		Tiers = new List<HeroTier>();
		JSONArray tiersJSON = config["tiers"].AsArray;
		foreach (JSONNode configJSON in tiersJSON) {
			HeroTier tier = new HeroTier(configJSON);
			if (tier != null) {
				Tiers.Add(tier);
			}
		}
		Sorting = config["sorting"].AsInt;
		Tag = new List<string>();
		JSONArray tagJSON = config["tag"].AsArray;
		foreach (JSONNode configJSON in tagJSON) {
			// Each tag is taken as the element's Value string.
			string tag = configJSON.Value;
			if (tag != null) {
				Tag.Add(tag);
			}
		}
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.Hero;
	}
}
}

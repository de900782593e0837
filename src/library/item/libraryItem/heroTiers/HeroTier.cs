/*
 * One tier of a hero: the cost items for its upgrade, its requirements, a skill id and its tier
 * level. UpgradeCost is filled from the upgradeCost array in order before Requirements is parsed
 * from its nested node.
 */
using library.requirements;
using utils.SimpleJSON;
using System.Collections.Generic;
using library.root;

namespace library.item.libraryItem.heroTiers {
public class HeroTier {
	public readonly List<CostItem> UpgradeCost;
	public readonly Requirements Requirements;
	public readonly int SkillId;
	public readonly int TierLevel;
	
	
	public HeroTier(JSONNode config) {
		UpgradeCost = new List<CostItem>();
		JSONArray upgradeCostJSON = config["upgradeCost"].AsArray;
		foreach (JSONNode configJSON in upgradeCostJSON) {
			CostItem costItem = new CostItem(configJSON);
			if (costItem != null) {
				UpgradeCost.Add(costItem);
			}
		}
		Requirements = new Requirements(config["requirements"]);
		SkillId = config["skillId"].AsInt;
		TierLevel = config["tierLevel"].AsInt;
	}
}
}

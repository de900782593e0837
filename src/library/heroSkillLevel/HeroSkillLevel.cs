/*
 * Reads one skill level row: its level, the experience and gold costs, and the required hero
 * level, all as integers from the config.
 */
using utils.SimpleJSON;

namespace library.heroSkillLevel {
public class HeroSkillLevel {
	public readonly int Level;
	public readonly int ExpCost;
	public readonly int GoldCost;
	public readonly int RequirementHeroLevel;
	
	
	public HeroSkillLevel(JSONNode config) {
		Level = config["level"].AsInt;
		ExpCost = config["expCost"].AsInt;
		GoldCost = config["goldCost"].AsInt;
		RequirementHeroLevel = config["requirementHeroLevel"].AsInt;
	}
}
}

/*
 * Reads one hero level row as three integers from the config: Level, Experience and TeamLevel.
 */
using utils.SimpleJSON;

namespace library.heroLevelData {
public class HeroLevelData {
	public readonly int Level;
	public readonly int Experience;
	public readonly int TeamLevel;
	
	
	public HeroLevelData(JSONNode config) {
		Level = config["level"].AsInt;
		Experience = config["experience"].AsInt;
		TeamLevel = config["teamLevel"].AsInt;
	}
}
}

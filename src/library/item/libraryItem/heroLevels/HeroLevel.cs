/*
 * One level of a hero: the level number, its integer experience, and the Requirements parsed from
 * the nested requirements node.
 */
using utils.SimpleJSON;
using library.root;
using library.requirements;

namespace library.item.libraryItem.heroLevels {
public class HeroLevel {
	public readonly int Level;
	public readonly int Experience;
	public readonly Requirements Requirements;
	
	
	public HeroLevel(JSONNode config) {
		Level = config["level"].AsInt;
		Experience = config["experience"].AsInt;
		Requirements = new Requirements(config["requirements"]);
	}
}
}

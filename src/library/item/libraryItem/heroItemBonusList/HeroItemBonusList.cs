/*
 * One bonus entry of a hero item's BonusList: an integer id and a float value.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.heroItemBonusList {
public class HeroItemBonusList {
	public readonly int Id;
	public readonly float Value;
	
	
	public HeroItemBonusList(JSONNode config) {
		Id = config["id"].AsInt;
		Value = config["value"].AsFloat;
	}
}
}

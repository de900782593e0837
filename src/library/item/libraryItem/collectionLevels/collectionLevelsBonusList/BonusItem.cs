/*
 * One collection level bonus: an integer bonus id and its float value, read from bonusId and
 * value.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels.collectionLevelsBonusList {
public class BonusItem {
	public readonly int BonusId;
	public readonly float Value;
	
	
	public BonusItem(JSONNode config) {
		BonusId = config["bonusId"].AsInt;
		Value = config["value"].AsFloat;
	}
}
}

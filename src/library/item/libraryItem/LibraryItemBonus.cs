/*
 * Reads a bonus item: a bonus type string, a float start value and display multiplier, and an
 * integer precision, on top of the base item fields.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem {
public class LibraryItemBonus : LibraryItem {
	public readonly string BonusType;
	public readonly float StartValue;
	public readonly float DisplayMultiplier;
	public readonly int Precision;

	public LibraryItemBonus(JSONNode config) : base(config) {
		BonusType = config["bonusType"].Value;
		StartValue = config["startValue"].AsFloat;
		DisplayMultiplier = config["displayMultiplier"].AsFloat;
		Precision = config["precision"].AsInt;
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.Bonus;
	}
}
}

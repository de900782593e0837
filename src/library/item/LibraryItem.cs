/*
 * Base of all library items: the constructor reads the typeId, type and assetKey fields every item
 * shares, and FromJSON dispatches on the "type" string to one of thirteen subclasses, each of
 * which calls this constructor before reading its own fields. GetLibraryItemType lets callers
 * branch on kind without comparing strings.
 */
using library.item.libraryItem;
using utils.SimpleJSON;
using System;

namespace library.item {
public abstract class LibraryItem {
	public readonly int TypeId;
	public readonly string Type;
	public readonly string AssetKey;
	public abstract LibraryItemType GetLibraryItemType();

	public LibraryItem(JSONNode config) {
		TypeId = config["typeId"].AsInt;
		Type = config["type"].Value;
		AssetKey = config["assetKey"].Value;
	}

	public static LibraryItem FromJSON(JSONNode config) {
		string type = config["type"].Value;
		// Matching is exact and case-sensitive, so "heroitem" does not match "heroItem" and falls
		// through to the throw.
		switch (type) {
			case "quest":
			return new LibraryItemQuest(config);
			case "achievement":
			return new LibraryItemAchievement(config);
			case "bonus":
			return new LibraryItemBonus(config);
			case "hero":
			return new LibraryItemHero(config);
			case "heroItem":
			return new LibraryItemHeroItem(config);
			case "heroSkill":
			return new LibraryItemHeroSkill(config);
			case "resource":
			return new LibraryItemResource(config);
			case "refillable":
			return new LibraryItemRefillable(config);
			case "shop":
			return new LibraryItemShop(config);
			case "mission":
			return new LibraryItemMission(config);
			case "collection":
			return new LibraryItemCollection(config);
			case "stage":
			return new LibraryItemStage(config);
			case "stageSlot":
			return new LibraryItemStageSlot(config);
		}
		// Any type outside the cases throws with the config's Value (not its JSON text) in the
		// message, so one unknown item aborts whatever loop calls this.
		throw new Exception("Ignore unssuported type: " + type + " in `" + config + "`");
	}
}
}

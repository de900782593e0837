/*
 * Reads one level of a collection: its requirements, a list of bonus id and value pairs, a list of
 * cost items, the level number and a position. Both lists keep array order.
 */
using library.item.libraryItem.collectionLevels.collectionLevelsBonusList;
using library.requirements;
using library.item.libraryItem.collectionLevels.pos;
using utils.SimpleJSON;
using System.Collections.Generic;
using library.root;

namespace library.item.libraryItem.collectionLevels {
public class CollectionLevel {
	public readonly Requirements Requirements;
	public readonly List<BonusItem> BonusList;
	public readonly List<CostItem> Cost;
	public readonly int Level;
	public readonly CollectionPosition Pos;
	
	
	public CollectionLevel(JSONNode config) {
		// Requirements is parsed first from the nested node, so an error there surfaces before any
		// list is read.
		Requirements = new Requirements(config["requirements"]);
		BonusList = new List<BonusItem>();
		JSONArray bonusListJSON = config["bonusList"].AsArray;
		foreach (JSONNode configJSON in bonusListJSON) {
			BonusItem bonusItem = new BonusItem(configJSON);
			if (bonusItem != null) {
				BonusList.Add(bonusItem);
			}
		}
		Cost = new List<CostItem>();
		JSONArray costJSON = config["cost"].AsArray;
		foreach (JSONNode configJSON in costJSON) {
			CostItem costItem = new CostItem(configJSON);
			if (costItem != null) {
				Cost.Add(costItem);
			}
		}
		Level = config["level"].AsInt;
		// Pos is built from the nested pos node as integer X and Y, the same shape as
		// BackBtnCoords but a distinct type.
		Pos = new CollectionPosition(config["pos"]);
	}
}
}

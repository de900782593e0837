/*
 * Reads a collection item: ship level, order and z-index as integers, then its levels, each parsed
 * by CollectionLevel with its own requirements, bonuses, cost and position.
 */
using library.item.libraryItem.collectionLevels;
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.item.libraryItem {
public class LibraryItemCollection : LibraryItem {
	public readonly int ShipLevel;
	public readonly int Order;
	public readonly int ZIndex;
	public readonly List<CollectionLevel> Levels;

	public LibraryItemCollection(JSONNode config) : base(config) {
		ShipLevel = config["shipLevel"].AsInt;
		Order = config["order"].AsInt;
		ZIndex = config["zIndex"].AsInt;
		Levels = new List<CollectionLevel>();
		// Levels keep array order; nothing here sorts them by the level number each carries.
		JSONArray levelsJSON = config["levels"].AsArray;
		foreach (JSONNode configJSON in levelsJSON) {
			CollectionLevel level = new CollectionLevel(configJSON);
			if (level != null) {
				Levels.Add(level);
			}
		}
	}

	public override LibraryItemType GetLibraryItemType() {
		return LibraryItemType.Collection;
	}
}
}

/*
 * Integer X and Y position of a collection level, read from its x and y fields.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels.pos {
public class CollectionPosition {
	public readonly int X;
	public readonly int Y;
	
	
	public CollectionPosition(JSONNode config) {
		X = config["x"].AsInt;
		Y = config["y"].AsInt;
	}
}
}

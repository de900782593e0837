/*
 * Reads a pair of integer X and Y coordinates from the config's x and y fields.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.backBtnCoords {
public class BackBtnCoords {
	public readonly int X;
	public readonly int Y;
	
	
	public BackBtnCoords(JSONNode config) {
		X = config["x"].AsInt;
		Y = config["y"].AsInt;
	}
}
}

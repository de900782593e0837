/*
 * Reads a player's name, user id and emblem from a JSON node.
 */
using utils.SimpleJSON;

namespace coregame.engine.support {
public class PlayerInfo {
	public string Name;
	public int Id;
	public long Crest;

	public PlayerInfo(JSONNode config) {
		Name = config["name"].Value;
		Id = config["userId"].AsInt;
		// The emblem text is parsed to long, which throws on non-numeric input.
		Crest = long.Parse(config["emblem"].Value);
	}
}
}

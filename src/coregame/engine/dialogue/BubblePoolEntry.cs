/*
 * Reads a JSON config into a list of monster ids, an integer duration and a list of text strings,
 * keeping each array's order.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.dialogue {
	internal class BubblePoolEntry {
		public List<int> Monsters;
		public int Duration;
		public List<string> Texts;

		public BubblePoolEntry(JSONNode config) {
			Monsters = new List<int>();
			foreach (JSONNode monsterId in config["monsters"].AsArray) {
				Monsters.Add(monsterId.AsInt);
			}
			Duration = config["duration"].AsInt;
			Texts = new List<string>();
			foreach (JSONNode jsonNode in config["texts"].AsArray) {
				Texts.Add(jsonNode.Value);
			}
		}
	}
}

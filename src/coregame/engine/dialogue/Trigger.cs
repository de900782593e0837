/*
 * Turns a JSON node into a dialogue trigger, picking the subclass by the node's "type" string.
 * Each subclass sets TriggerType in its own constructor and reads only the fields it needs.
 */
using System;
using System.Collections.Generic;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.dialogue {
	public abstract class Trigger {

		public TriggerType TriggerType;

		protected Trigger() {}

		public static Trigger FromJson(JSONNode config) {
			switch (config["type"].Value) {
				case "show":
					return new TriggerShow();
				case "health":
					return new TriggerHealth(config);
				case "tile":
					return new TriggerTile(config);
				default:
					// Any type other than these three, including a missing one, throws.
					throw new ArgumentException("Unknown type " + config["type"].Value);
			}
		}

	}

	public class TriggerShow : Trigger {

		public TriggerShow() {
			TriggerType = TriggerType.Show;
		}
	}

	public class TriggerHealth : Trigger {

		public readonly int Value;

		public TriggerHealth(JSONNode config) {
			TriggerType = TriggerType.Health;
			Value = config["value"].AsInt;
		}
	}

	public class TriggerTile : Trigger {

		public readonly List<Pair<int, int>> Tiles;

		public TriggerTile(JSONNode config) {
			TriggerType = TriggerType.Tile;
			Tiles = new List<Pair<int, int>>();
			// Each tile is a two-element array read as a pair in order, so [3, 5] becomes Pair(3,
			// 5).
			foreach (JSONNode tileNode in config["tiles"].AsArray) {
				JSONArray tile = tileNode.AsArray;
				Tiles.Add(new Pair<int, int>(tile[0].AsInt, tile[1].AsInt));
			}
		}
	}
}

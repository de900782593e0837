/*
 * Keeps a count per proto id. Put adds to the running total, or starts it at the given amount for
 * a new id. GetAmount returns 0 for ids never put.
 */
using System.Collections.Generic;

namespace coregame.engine.inventory {
	public class Inventory {

		private Dictionary<int, int> _content = new Dictionary<int, int>();

		public void Put(int protoId, int amount = 1) {
			if (_content.ContainsKey(protoId)) {
				_content[protoId] += amount;
			} else _content[protoId] = amount;
		}

		public int GetAmount(int protoId) {
			return _content.ContainsKey(protoId) ? _content[protoId] : 0;
		}
	}
}

/*
 * Reads a shop lot's id and amount from JSON and links them to the arena shop lot in library
 * settings with the matching id.
 */
using system.localization;
using utils.SimpleJSON;

namespace state.arena {
	public class ArenaShopItem {
		public readonly int Id;
		public readonly int Amount;

		public readonly library.settings.pvpArena.shop.shopLots.ArenaShopLot LibItem;

		public ArenaShopItem(JSONNode config) {
			Id = config["id"].AsInt;
			Amount = config["amount"].AsInt;

			LibItem = GameState.LibSettings.PvpArena.Shop.Lots.Find(l => l.Id == Id);
		}
	}
}

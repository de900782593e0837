/*
 * Opens the window where a rune can be obtained, chosen from its library item's tags, and returns
 * whether a window was opened. Tags are tested in the order in_pvp, in_shop, in_event, and the
 * first match wins.
 */
using System.Linq;
using library.item.libraryItem;
using library.simpleReward;
using state.items;
using state.promo;
using ui.managers;
using ui.x.iface;
using ui.x.support;
using system.localization;
using ui.layout.resource;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using UnityEngine.Events;

namespace state.wheretoget
{
	public class HeroRuneFinder
	{
		public static bool ShowSpecialWindow(SResource rune) {
			var tags = rune.LibItem.Tags;
			if (tags.Contains("in_pvp")) {
				// If the item with type id 6 has a value below 15, an unavailability notice is
				// shown instead; true is still returned.
				if (GameState.OfTypeId(6).NumValue.Get() < 15) {
					MWindow.Notify(L.Wnd.Title.Arena, L.Wnd.Arena.Unavailable);
				} else {
					MWindow.ArenaShop();
				}
				return true;
			} else if (tags.Contains("in_shop")) {
				MWindow.Lawka();
				return true;
			} else if (tags.Contains("in_event")) {
				// Takes the first active promo whose rewards include this rune's type. If there is
				// none, the method falls through to false.
				var promo = GameState.ListPromos()
					.Where(p => p.IsActive())
					.FirstOrDefault(p => p.LibItem.Rewards
					                     	.Any(r => r.TypeId == rune.TypeId));
				if (promo != null) {
					promo.ShowPromo();
					return true;
				}
			}
			return false;
		}
	}
}

/*
 * Builds the gold purchase window: a gold count header, one row for each gold lot priced in
 * rubies, an info line and the player's ruby balance. Each buy button checks the ruby balance when
 * pressed, then calls RpcLock.BuyGold or opens the no-rubies window.
 */
using state;
using state.items;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;
using static ui.q.lego.windows.WinBlock;

namespace ui.layout.windows.buy {
	public class BuyGold : UntabbedWindowBase {
		private readonly int _required;
		
		/// <summary>
		/// A negative required amount means there is no target, so the header shows only the
		/// current gold. Any other value makes the header show current gold against the required
		/// amount.
		/// </summary>
		public BuyGold(int required) {
			_required = required;
		}

		protected override int Width() {
			return 600;
		}

		protected override int Height() {
			// The height grows by 96 per lot on top of a fixed 388; for example, three lots give
			// 388 + 3 * 96 = 676.
			return 388 + 96 * GameState.LibSettings.GoldBuyCost.Lots.Count;
		}

		protected override system.localization.L Title() {
			return system.localization.L.Wnd.Title.Gold;
		}

		protected override IObj WindowContent() {

			var ruby = GameState.OfTypeId(2);
			var gold = GameState.OfTypeId(3);

			var buyGold = X.VDiv(U.Parent, currency: 12);
			foreach(var lot in GameState.LibSettings.GoldBuyCost.Lots) {
						
				// The price is the amount of the first cost entry, which the button handler
				// compares against the ruby balance when pressed.
				var rubyCost = lot.Cost[0].Amount;
						
				buyGold.Add(
					Area.Light()[
						X.HDiv(U.Parent, U.Content)[
							Txt.AccentLeft(system.localization.L.Wnd.Food.Amount(lot.GoldAmount)),
							Btn.GreenWithCost(system.localization.L.Btn.Gold.Buy, Ext.True, () => {
								if(ruby.NumValue.Get() >= rubyCost){
									RpcLock.BuyGold(lot.GoldAmount);
								} else{
									MWindow.NoRubies();
								}
							}, null, ruby, rubyCost, 240)
						]
					]
				);
			}

			// The header text is fixed at build time from gold.NumValue.Get(), so it does not
			// update while the window is open. A _required below zero picks the plain count text;
			// any other value picks the count-against-required text.
			return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12)[
				X.Div(U.Parent, 56)[
					_required<0 ? Txt.AccentMultilineCenter(system.localization.L.Wnd.Buygold.Count1(gold.NumValue.Get()), U.Parent, U.Parent) : Txt.AccentMultilineCenter(system.localization.L.Wnd.Food.Count(gold.NumValue.Get(), _required), U.Parent, U.Parent)
				],
				Spacer(8),
				X.Img("ui.frame.ability")[
					X.Img(gold.AssetKey(state.assetkey.AssetSize.Normal))
				],
				Spacer(8),
				Txt.Accent(system.localization.L.Wnd.Buygold.Info),
				Spacer(8),
				buyGold,
				Spacer(8),
				X.HDiv(U.Content)[
					Txt.Accent(system.localization.L.Wnd.Food.Resources),
					Spacer(12),
					X.Img("res.gem.tiny"),
					Spacer(4),
					Txt.Accent(ruby.ValueFormatted)
				]
			];
		}
	}
}

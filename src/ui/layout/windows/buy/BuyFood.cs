/*
 * Builds the food purchase window: a food counter with its refill timer, one row for each
 * ruby-priced food lot, an optional free-food video row, and the current ruby balance. Purchases
 * go through RpcLock after a ruby balance check made when the button is pressed. The window's
 * height and the video row both depend on HasEnergyVideo.
 */
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using static ui.q.lego.windows.WinBlock;

namespace ui.layout.windows.buy {
	public class BuyFood : UntabbedWindowBase {
		public BuyFood() {
			// Height and WindowContent both branch on HasEnergyVideo, which belongs to the same
			// video state that is checked here on every construction.
			state.video.Video.CheckNow();
		}
		
		
		protected override int Width() {
			return 552;
		}

		protected override int Height() {
			// The taller size makes room for the extra video row that WindowContent adds under the
			// same condition; 664 - 568 leaves 96 pixels for it.
			return state.video.Video.HasEnergyVideo.Get() ? 664 : 568;
		}

		protected override system.localization.L Title() {
			return system.localization.L.Wnd.Title.Food;
		}

		protected override IObj WindowContent() {
			
			var ruby = state.GameState.OfTypeId(2);
			var food = state.GameState.OfTypeId<state.items.SRefillable>(33);
			
			var buyFood = X.VDiv(U.Parent, currency: 12);
			foreach(var lot in state.GameState.LibSettings.FoodBuyCost.Lots) {
					
				// Only lots whose first cost entry has type id 2, the same type as ruby, are
				// listed. Lots with no cost or a different first currency are skipped, so a listed
				// lot's price always comes from Cost[0].
				if(lot.Cost.Count==0 || lot.Cost[0].TypeId!=2) continue;
					
				var rubyCost = lot.Cost[0].Amount;
					
				buyFood.Add(
					Area.Light()[
						X.HDiv(U.Parent, U.Content)[
							Txt.AccentLeft(system.localization.L.Wnd.Food.Amount(lot.FoodAmount)),
							X.BtnSliced("splash.btn.green", () => {
								// The ruby balance is read when the button is pressed, not when
								// the window was built, so it reflects any change made since then.
								// With too few rubies, the no-rubies window opens instead of
								// sending the purchase.
								if(ruby.NumValue.Get() >= rubyCost) RpcLock.BuyFood(lot.FoodAmount);	
								else MWindow.NoRubies();
							}, 240)[
								X.HDiv(U.Parent, currency: 8)[
									Txt.BtnGreen(system.localization.L.Btn.Food.Buy),
									X.Img("res.gem.tiny"),
									Txt.BtnGreen(rubyCost)
								]
							]
						]
					]
				);
			}
			
			// The condition is checked once while the content is built, so this row does not
			// appear or vanish if availability changes while the window is open.
			if(state.video.Video.HasEnergyVideo.Get()) {
				buyFood.Add(
					Area.Light()[
						X.HDiv(U.Parent, U.Content)[
							Txt.AccentLeft(system.localization.L.Wnd.Food.Free),
							Btn.WatchVideo(240, () => {
								state.GameState.RewardVideoState.WatchVideo("energy", (bool success) => {
									// The callback pops a window first, whether the video
									// succeeded or failed; only a failure adds the error notice.
									MWindow.Pop();
									if(!success) {
										MWindow.Notify(system.localization.L.Wnd.Title.Error, system.localization.L.Notify.Ad.Unsuccessful);
									}	
								});
							})[
								X.ImgFixed("ui.marker.videocount", null, null, 0, 0, 0, 0, Anchor.RightTop, null, -8, -8)[
									Txt.SmallerLight(state.video.Video.AvailableEnergyVideoCount.CastToT<int>())
								]
							]
						]
					]
				);
			}
			
			return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12)[
				
				X.Div(U.Parent, 56)[
					Txt.AccentMultilineCenter(food.NumValue.Map(v => system.localization.L.Wnd.Food.Count(v, food.Capacity)), U.Parent, U.Parent)
				],
				Spacer(8),
				
				X.Img("ui.frame.ability")[
					X.Img(food.AssetKey(state.assetkey.AssetSize.Normal))
				],
				
				Spacer(8),
				
				X.HDiv(vis: food.NumValue.Map(v => v < food.Capacity))[
					Txt.Accent(system.localization.L.Wnd.Food.Farming),
					Spacer(12),
					Txt.Accent(food.SecondsToNext.Map(v => system.localization.L.Fixed(global::utils.lang.TimeFormat.Format(v))))
				],
				X.Div(vis: food.NumValue.Map(v => v >= food.Capacity))[
					Txt.Accent(system.localization.L.Wnd.Food.Full)
				],
				
				Spacer(8),
				
				buyFood,
				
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

/*
 * Represents one lootbox offer of type video, ruby or key, with timer, timer-visibility and marker
 * props chosen per type, and builds the matching purchase buttons. LootboxState enables a box
 * through Update when the server lists it and disables it otherwise; the enabled flag feeds the
 * marker of video and key boxes. Each button pair is driven by two complementary conditions, so an
 * active and an inactive variant swap as the timer or stock changes.
 */
using System;
using library.lootBox;
using state.items;
using state.video;
using system.localization;
using UnityEngine.Events;
using ui.managers;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace state.lootbox
{
	public class SLootBox
	{
		public readonly LootBox LibItem;
		/// <summary>
		/// Server timestamp when the box is next available; video and ruby timers count down to it,
		/// key boxes ignore it.
		/// </summary>
		private int _nextTs;
		public Prop<int> TimeToRefill;
		public Prop<bool> ShowTimer;
		private readonly AVar<bool> _enabled;
		public readonly Prop<bool> Marker;

		public SLootBox(LootBox libItem)
		{
			LibItem = libItem;
			_enabled = new AVar<bool>(false);
			// A type outside these three leaves TimeToRefill, ShowTimer and Marker null.
			switch (libItem.Type)
			{
				// ShowTimer holds while the refill time has not passed; the marker needs the box
				// enabled, the timer finished and a video available.
				case "video":
					TimeToRefill = Ticker.ServerClock.Map(c => _nextTs - c);
					ShowTimer = TimeToRefill.Map(t => t >= 0);
					Marker = AFunc<bool>.Of(_enabled, ShowTimer, Video.HasLootBoxVideo, (e, t, v) => e && !t && v);
					break;
				case "ruby":
					TimeToRefill = Ticker.ServerClock.Map(c => _nextTs - c);
					ShowTimer = TimeToRefill.Map(t => t >= 0);
					Marker = Ext.False;
					break;
				// The timer comes from the strange token's refill and shows only when no tokens
				// remain; the marker needs the box enabled and at least one token.
				case "key":
					AAttr<int> tNum = GameState.OfTypeId(PermanentId.IdStrangeToken).NumValue;
					TimeToRefill = GameState.OfTypeId<SRefillable>(PermanentId.IdStrangeToken).SecondsToNext;
					ShowTimer = AFunc<bool>.Of(tNum, TimeToRefill, (t, time) => t == 0 && time >= 0);
					Marker = AFunc<bool>.Of(_enabled, tNum, (e, t) => e && t > 0);
					break;
			}
		}

		public void Update(int ts)
		{
			_nextTs = ts;
			_enabled.Set(true);
		}

		public void Disable()
		{
			_enabled.Set(false);
		}

		public IObj GetButton()
		{
			switch (LibItem.Type)
			{
				case "video": return VideoButton();
				case "ruby": return RubyButton();
				case "key": return TokenButton();
				default:
					// Same three types as the constructor; any other type throws.
					throw new InvalidOperationException("Unknown type " + LibItem.Type);
			}
		}

		private IObj VideoButton()
		{
			return X.Div()[
				X.BtnSliced(
					"splash.btn.green",
					AFunc<bool>.Of(TimeToRefill, Video.HasLootBoxVideo, (t, v) => t < 0 && v),
					() => {
						// Farming is requested only after the video reports success; a failed view
						// only notifies.
						GameState.RewardVideoState.WatchVideo("lootbox", LibItem.TypeId.ToString(), success => {
							if (!success)
							{
								MWindow.Notify(L.Wnd.Title.Error, L.Notify.Ad.Unsuccessful);
								return;
							}
							RpcLock.FarmLootbox(LibItem.TypeId);
						});
					},
					width: 176
				)[
					X.HDiv(pad: 4)[
						X.Img("ui.video"),
						Txt.BtnGreen(L.Btn.Lootbox.Video)
					],
					X.ImgFixed("ui.marker.videocount", ra: Anchor.RightTop, pl: -8, pt: -8)[
						Txt.SmallerLight(Video.AvailableLootBoxVideoCount.CastToT())
					]
				],
				X.BtnSliced("ui.btn.dark",
					AFunc<bool>.Of(TimeToRefill, Video.HasLootBoxVideo, (t, v) => t >= 0 || !v),
					() => {
						// This button also stands while the timer runs; it explains itself only
						// when the timer has ended, so the cause is a missing video.
						if (TimeToRefill.Get() < 0) {
							MWindow.Notify(L.Wnd.Title.Novideo, L.Notify.Video.Unavailable);
						}
					},
					width: 176
				)[
					X.HDiv(pad: 4)[
						X.Img("ui.video"),
						Txt.BtnDisabled(L.Btn.Lootbox.Video)
					]
				]
			];
		}

		private IObj RubyButton()
		{
			return X.Div()[
				X.ImgSliced("ui.btn.dark", TimeToRefill.Map(v => v > 0), width: 176)[
					X.HDiv(pad: 4)[
						X.Img("res.gem.tiny"),
						Txt.BtnDisabled((L) LibItem.Data.RubyCost)
					]
				],
				X.BtnSliced("splash.btn.green", TimeToRefill.Map(v => v <= 0), () => {
					// The gem balance is checked before the RPC; when short, MWindow.NoRubies is
					// shown instead.
					if (GameState.OfTypeId(PermanentId.IdGem).NumValue.Get() >= LibItem.Data.RubyCost)
					{
						RpcLock.FarmLootbox(LibItem.TypeId);
					}
					else
					{
						MWindow.NoRubies();
					}
				}, width: 176)[
					X.HDiv(pad: 4)[
						X.Img("res.gem.tiny"),
						Txt.BtnGreen((L) LibItem.Data.RubyCost)
					]
				]
			];
		}

		private IObj TokenButton()
		{
			AAttr<int> tNum = GameState.OfTypeId(PermanentId.IdStrangeToken).NumValue;
			// Rebinds the timer fields to the same token-based sources as the key branch of the
			// constructor; the green button is active exactly when ShowTimer is false, and its
			// label shows a cost of one token.
			TimeToRefill = GameState.OfTypeId<SRefillable>(PermanentId.IdStrangeToken).SecondsToNext;
			ShowTimer = AFunc<bool>.Of(tNum, TimeToRefill, (t, time) => t == 0 && time >= 0);
			return X.Div()[
				X.BtnSliced("splash.btn.green", ShowTimer.Not(), () => RpcLock.FarmLootbox(LibItem.TypeId), width: 176)[
					X.HDiv(pad: 4)[
						X.Img("res.strange_token.tiny"),
						Txt.BtnGreen((L) 1)
					]
				],
				X.ImgSliced("ui.btn.dark", ShowTimer, width: 176)[
					X.HDiv(pad: 4)[
						X.Img("res.strange_token.tiny"),
						Txt.BtnDisabled((L) 1)
					]
				]
			];
		}
	}
}

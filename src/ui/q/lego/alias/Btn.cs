/*
 * Builds ready-made game buttons by choosing a sliced background sprite and text style and passing
 * the click handler and width to X.BtnSliced or X.ImgSliced. The plain-bool variants choose one
 * element when the button is built. The Prop-based variants put both a live button and a dark
 * replacement in one Div and give each a complementary flag, so one of them gets true at a time.
 * WithInfo extends this to three parts driven by ButtonState.
 */
using System;
using state;
using system.localization;
using ui.q.types;
using ui.support;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using ui.layout.utils;
using state.items;
using state.assetkey;
using utils.lang;
using tutor.tag;
using UnityEngine.Events;

namespace ui.q.lego.alias
{
	public static class Btn
	{
		/// <summary>
		/// The first non-null of width and w is used, so w matters only when width is null.
		/// </summary>
		public static IBtn AlwaysGreen(L title, UnityAction handler, U width = null, U w = null)
		{
			return (IBtn) X.BtnSliced("splash.btn.green", handler, width ?? w)[Txt.BtnGreen(title)];
		}
		
		public static IBtn AlwaysBlue(L title, UnityAction handler, U width = null, U maxWidth = null)
		{
			return (IBtn) X.BtnSliced("ui.btn.blue", handler, width ?? maxWidth)[Txt.BtnBlue(title)];
		}
		
		public static IBtn AlwaysRed(L title, UnityAction handler, U width)
		{
			return (IBtn) X.BtnSliced("ui.btn.red", handler, width)[Txt.BtnRed(title)];
		}

		#region Btns
		
		/// <summary>
		/// The green or blue button receives enabled and the dark image receives enabled.Not(), so
		/// switching the property swaps which one is flagged without rebuilding.
		/// </summary>
		public static IObj Blue(Prop<L> title, Prop<bool> enabled, UnityAction handler, U width, string tag = null)
		{
			return X.Div()[
				X.BtnSliced("ui.btn.blue", enabled, handler, width).Tag(tag)[Txt.BtnBlue(title)],
				X.ImgSliced("ui.btn.dark", enabled.Not(), width)[Txt.BtnDisabled(title)]
			];
		}
		
		public static IObj Green(L title, Prop<bool> enabled, UnityAction handler, U width, string tag = null)
		{
			return X.Div()[
				X.BtnSliced("splash.btn.green", enabled, handler, width).Tag(tag)[Txt.BtnGreen(title)],
				X.ImgSliced("ui.btn.dark", enabled.Not(), width)[Txt.BtnDisabled(title)]
			];
		}
		
		/// <summary>
		/// Unlike the Prop overload, enabled is read once here, so a later change needs a fresh
		/// call.
		/// </summary>
		public static IObj Green(L title, bool enabled, UnityAction handler, U width = null, string tag = null, U maxWidth = null)
		{
			return enabled
				? X.BtnSliced("splash.btn.green", handler, width ?? maxWidth).Tag(tag)[Txt.BtnGreen(title)]
				: X.ImgSliced("ui.btn.dark", width ?? maxWidth)[Txt.BtnDisabled(title)];
		}
		
		/// <summary>
		/// Same as the bool Green, except that the dark version carries a locked-mission tooltip.
		/// </summary>
		public static IObj WhereToGet(L title, bool enabled, UnityAction handler, U width, string tag = null)
		{
			return enabled
				? X.BtnSliced("splash.btn.green", handler, width).Tag(tag)[Txt.BtnGreen(title)]
				: X.ImgSliced("ui.btn.dark", width).WithTooltip(L.Wnd.Howtoget.Mission.Locked)[Txt.BtnDisabled(title)];
		}
		
		/// <summary>
		/// Both halves are buttons here, so the dark version still runs disabledHandler when
		/// clicked. Each half shows the title, the cost item's tiny icon and the required count.
		/// </summary>
		public static IObj GreenWithCost(L title, Prop<bool> enabled, UnityAction handler, UnityAction disabledHandler, Item cost, int required, U width, string tag = null)
		{
			return X.Div()[
				X.BtnSliced("splash.btn.green", enabled, handler, width).Tag(tag)[X.HDiv(U.Parent, gap: 8)[Txt.BtnGreen(title), X.Img(cost.AssetKey(AssetSize.Tiny)), Txt.BtnGreen(required)]],
				X.BtnSliced("ui.btn.dark", enabled.Not(), disabledHandler, width)[X.HDiv(U.Parent, gap: 8)[Txt.BtnDisabled(title), X.Img(cost.AssetKey(AssetSize.Tiny)), Txt.BtnDisabled(required)]]
			];
		}

		/// <summary>
		/// The light area shows the placeholder in normal style while the value is null or empty,
		/// and otherwise shows the value in accent style.
		/// </summary>
		public static IObj TextInput(U width, U height, AVar<string> value, Func<string, bool> validator, L placeholder)
		{
			return X.BtnSliced("ui.area.light", () =>
			{
				Keyboard.GetUserInput(value.Get(), s =>
				{
					// A null validator accepts any input, and a rejected string leaves the value
					// unchanged.
					if (validator == null || validator(s))
					{
						value.Set(s);
					}
				});
			}, width, height, 0, 0, 0, 0, null, 1, 1, 1, 1, null, false)[value.MapNode(v => string.IsNullOrEmpty(v) ? Txt.Normal(placeholder) : Txt.Accent(L.Fixed(v)))];
		}
		
		public static IObj WatchVideo(U width, UnityAction handler)
		{
			return X.BtnSliced("splash.btn.green", handler, width)[
				X.HDiv(U.Parent, gap: 4)[Txt.BtnGreen(L.Btn.Free), X.Img("ui.video")]
			];
		}
		
		/// <summary>
		/// Handler wins when both handler and action are given, and if both are null then null is
		/// passed on.
		/// </summary>
		public static IObj GetGems(U width, UnityAction handler = null, UnityAction action = null)
		{
			return X.BtnSliced("splash.btn.green", handler ?? action, width)[
				X.HDiv(U.Parent, gap: 4)[Txt.BtnGreen(L.Btn.Getrubies), X.Img(GameState.OfTypeId(2).AssetKey(AssetSize.Tiny))]
			];
		}
		
		public static IObj LawkaBtn(int cost, string assetKey, UnityAction handler, U width)
		{
			return 
					X.BtnSliced("splash.btn.green", handler, width)[
						X.HDiv(U.Parent, gap: 4)[	X.Img(assetKey),
							Txt.BtnGreen(cost)]];
		}
		
		public static IObj BillingBtn(string text, UnityAction handler, U width)
		{
			return 
					X.BtnSliced("splash.btn.green", handler, width)[
						X.HDiv(U.Parent, gap: 4)[
							Txt.BtnGreen(L.Fixed(text))]];
		}
		
		public static IObj Disabled(L title, U width)
		{
			return X.ImgSliced("ui.btn.dark", width)[
				Txt.BtnDisabled(title)
			];
		}
		
		public static IObj ClickableLightArea(Prop<L> text, U width, U height, UnityAction handler)
		{
			return X.BtnSliced("ui.area.light", handler, width ?? U.Parent, height ?? U.Content, 12, 12, 12, 12)[Txt.Accent(text)];
		}
		
		/// <summary>
		/// Each ButtonState value matches exactly one of the three predicates. Active flags the
		/// green button, Info flags the clickable dark button with an info marker, and Disabled or
		/// Max flags the dark image, which adds the max marker only for Max.
		/// </summary>
		public static IObj WithInfo(L title, Prop<ButtonState> state, UnityAction handler, UnityAction infoHandler, U width, string tag = null)
		{
			return X.Div()[

				X.BtnSliced("splash.btn.green",
					state.Map(v => v == ButtonState.Active),
					handler,
					width
				).Tag(tag)[Txt.BtnGreen(title)],

				X.BtnSliced("ui.btn.dark",
					state.Map(v => v == ButtonState.Info),
					infoHandler,
					width
				)[
					X.ImgFixed("ui.marker.info", marginRight: -10, marginTop: -10, anchor: Anchor.RightTop),
					Txt.BtnDisabled(title)],

				X.ImgSliced("ui.btn.dark",
					state.Map(v => v == ButtonState.Disabled || v == ButtonState.Max),
					width
				)[
					X.ImgFixed("ui.marker.max", state.Map(s => s == ButtonState.Max), null, null, 0, 0, 0, 0, Anchor.RightTop, null, 20, 0, 1, 1, 0, 2),
					Txt.BtnDisabled(title)]
			];
		}
		
		/// <summary>
		/// Selects which of the WithInfo parts is flagged.
		/// </summary>
		public enum ButtonState
		{
			Active,
			Info,
			Disabled,
			Max
		}

		#endregion
	}
}

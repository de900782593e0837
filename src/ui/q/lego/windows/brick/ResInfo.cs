/*
 * Shows a resource as an icon followed by its amount in accent text with a gap of 4. Each overload
 * converts its input into an asset key and an L or Prop<L> and hands off to the final ones that
 * build the row. The Item overloads use the tiny asset size.
 */
using state.items;
using state.assetkey;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace ui.q.lego.windows.brick
{
	public static class ResInfo
	{
		public static IObj Of(Item resource)
		{
			return Of(resource.AssetKey(AssetSize.Tiny), resource.ValueFormatted);
		}
		
		public static IObj Of(Item resource, Prop<int> amount)
		{
			// If either resource or amount is null, the amount passed on is null, and a null
			// resource also gives a null asset key.
			return Of(resource?.AssetKey(AssetSize.Tiny), amount == null || resource == null ? null : resource.FormatValue(amount));
		}

		public static IObj Of(string assetKey, Prop<int> amount)
		{
			return Of(assetKey, amount.CastToT());
		}
		
		public static IObj Of(string assetKey, int amount)
		{
			return Of(assetKey, (L) amount);
		}

		public static IObj Of(string assetKey, Prop<L> amount)
		{
			return X.HDiv(gap: 4)[X.Img(assetKey), Txt.Accent(amount)];
		}
		
		public static IObj Of(string assetKey, L amount)
		{
			return X.HDiv(gap: 4)[X.Img(assetKey), Txt.Accent(amount)];
		}
		
		public static IObj OfAhoy(string assetKey, Prop<L> amount)
		{
			return X.HDiv(gap: 4)[X.Img(assetKey), Txt.AhoyAccent(amount)];
		}
	}
}

/*
 * Shows a taller (756) promo window whose body is a fixed background with sale and discount
 * badges, e.g. -30% for a discount of 30.
 */
using state.promo;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.iface;
using static ui.x.X;

namespace ui.layout.windows.promo
{
	public class ExpCoinsPromo : BaseTimedHeroPromo
	{
		public ExpCoinsPromo(PromoState promo) : base(promo)
		{
		}

		protected override int Height() => 756;

		protected override IObj PromoBody(int discount)
		{
			return Img("ui.promo.exp_gold_back")[
				ImgFixed("ui.lawka.sale", anchorOut: Anchor.LeftTop, offX: 0, offY: 18, anchorStretch_H: 1),
				ImgFixed("ui.lawka.discount", anchorOut: Anchor.RightTop, offX: -6, offY: 6, offTop: 8,
				         anchorStretch_H: 1)
					[Txt.HeaderPlayerLvl(L.Fixed($"-{discount}%"))]]
				;
		}

		/// <summary>
		/// There is no name plate, so the base uses the smaller top padding.
		/// </summary>
		protected override IObj ItemTitle() => null;
	}
}

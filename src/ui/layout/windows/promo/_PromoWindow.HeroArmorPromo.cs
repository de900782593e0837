/*
 * Promotes the hero named by the promo's first reward: the body shows its portrait, attribute
 * icons and skill frames, while a ticker handler loops an armor animation and the armor number.
 * PromoBody subscribes the handler and OnClose removes it.
 */
using System.Linq;
using state.items;
using state.promo;
using system.localization;
using ui.layout.resource;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using static state.GameState;
using static ui.scene.Ticker;
using static ui.x.X;

namespace ui.layout.windows.promo
{
	public class HeroArmorPromo : BaseTimedHeroPromo
	{
		private readonly SHero _hero;

		public HeroArmorPromo(PromoState promo) : base(promo) 
			=> _hero = OfTypeId<SHero>(promo.LibItem.Rewards[0].TypeId);        

		protected override int Height() => 814;

		protected override void OnClose() => OnTick -= Tick;

		private double _startTime;
		/// <summary>
		/// -1 matches no frame, so the first Tick always writes both values.
		/// </summary>
		private int _cache = -1;
        private readonly AVar<system.localization.L> _armorValue = new AVar<system.localization.L>();
        private readonly AVar<string> _aniAssetKey = new AVar<string>();
		private void Tick()
		{
			// This gives ten frames a second over a 12-frame loop of 1.2 s: at 0.75 s, frame 7
			// shows armor 6 and the blank shade image.
			int frame = (int) ((Time.time - _startTime) * 10) % 12;
			if (frame == _cache) return;
			_cache = frame;
			_armorValue.Set((system.localization.L)(frame > 6 ? 6 : frame));
			// Frames 0 to 5 pick ani.armor, then ani.armor_1 to ani.armor_5; the armor value
			// climbs with the frame and holds at 6 from frame 6.
			_aniAssetKey.Set(frame > 5 ? "ui.shade.white00" : "ani.armor" + (frame == 0 ? string.Empty : "_" + frame));
		}

		protected override IObj PromoBody(int discount)
		{
			OnTick += Tick;
			_startTime = Time.time;
			// One direct Tick fills the bound values before the tree is built.
			Tick();
			return Div(U.Content, 276)[
				ImgFixed("ui.promo.core_back", anchorOut: Anchor.MiddleTop, anchorStretch_H: 1)[
					ImgFixed("ui.frame.metal", anchorStretch_H: 1)[
						ImgFixed(_hero.AssetKey(state.assetkey.AssetSize.Normal), anchorStretch_H: 1),
						ImgFixed("coregame.attribute.attack", anchorOut: Anchor.RightTop, anchorStretch_H: 2),
						ImgFixed("coregame.attribute.armor", anchorOut: Anchor.LeftBottom, anchorStretch_H: 2)[Txt.CoreAttr(_armorValue)],
						ImgFixed("coregame.attribute.health", anchorOut: Anchor.RightBottom, anchorStretch_H: 2),
						ImgFixed(_aniAssetKey, anchorStretch_H: 3)],
					ImgFixed("ui.lawka.sale", anchorOut: Anchor.LeftTop, offX: 0, offY: 18, anchorStretch_H: 1),
					ImgFixed("ui.lawka.discount", anchorOut: Anchor.RightTop, offX: -6, offY: 6, offTop: 8,
					         anchorStretch_H: 1)
						[Txt.HeaderPlayerLvl(L.Fixed($"-{discount}%"))]],
				HDivFixed(null, null, 0, 0, 0, 0, 12, Anchor.MiddleBottom, 0, 0, 2)
					[_hero.Skills.Select(s => s == null
						             ? Frame.Small("res.skill.cap.small")
						             : Frame.SmallWithTooltip(s)).ToArray()]];
		}
	}
}

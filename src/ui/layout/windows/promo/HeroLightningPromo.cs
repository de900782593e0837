/*
 * Builds the body of a timed hero promo: the rewarded hero's portrait faces an enemy image, with a
 * looping lightning animation between them, plus sale and discount badges and a row of the hero's
 * skills. PromoBody subscribes Tick to the shared ticker and OnClose removes it, so the animation
 * runs only while the promo is open. Tick swaps the key held in an observable variable, and the
 * lightning image bound to it follows.
 */
using System.Linq;
using ui.layout.resource;
using ui.scene;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using system.localization;
using state;
using state.items;
using state.promo;
using state.assetkey;

namespace ui.layout.windows.promo
{
	public class HeroLightningPromo : BaseTimedHeroPromo
	{
		/// <summary>
		/// Taken from the first reward's type id, so Rewards must hold at least one entry.
		/// </summary>
		private readonly SHero _hero;
		/// <summary>
		/// Last frame index applied; -1 matches no frame, so the first Tick always sets a key.
		/// </summary>
		private int _cache = -1;

		/// <summary>
		/// Time.time when PromoBody started the animation; frame numbers count from here.
		/// </summary>
		private double _startTime;

		private readonly AVar<string> _aniAssetKey = new AVar<string>(null);

		public HeroLightningPromo(PromoState promo)
			: base(promo)
		{
			_hero = GameState.OfTypeId<SHero>(promo.LibItem.Rewards[0].TypeId);
		}

		protected override int Height()
		{
			return 814;
		}

		protected override void OnClose()
		{
			Ticker.OnTick -= Tick;
		}

		private void Tick()
		{
			// Frame index 0–11 that advances ten times a second, so one cycle lasts 1.2 s; for
			// example, 0.35 s elapsed gives frame 3.
			int num = (int)((Time.time - _startTime) * 10.0) % 12;
			if (num != _cache)
			{
				_cache = num;
				// Frame 0 maps to ani.lightning and frames 1–7 to ani.lightning_1 through _7;
				// frames 8–11 use ui.shade.white00, so lightning sprites fill 0.8 s of each cycle.
				_aniAssetKey.Set((num > 7) ? "ui.shade.white00" : ("ani.lightning" + ((num == 0) ? string.Empty : ("_" + num))));
			}
		}

		protected override IObj PromoBody(int discount)
		{
			Ticker.OnTick += Tick;
			_startTime = Time.time;
			// The start time is set first, so this call yields frame 0 and the image has a key
			// before the layout is built.
			Tick();
			// Two metal frames sit 144 px left and right of centre, holding the hero and the
			// enemy, with the lightning image between them; null skills show as a capped
			// placeholder.
			return X.Div(U.Content, 276)[X.ImgFixed("ui.promo.core_back", null, null, 0.0, 0.0, 0.0, 0.0, Anchor.MiddleTop, null, 0.0, 0.0, 1.0, 1.0, 0.0, 1)[X.ImgFixed("ui.frame.metal", null, null, 0.0, 0.0, 0.0, 0.0, null, null, -144.0, 0.0, 1.0, 1.0, 0.0, 1)[X.ImgFixed(_hero.AssetKey(AssetSize.Normal), null, null, 0.0, 0.0, 0.0, 0.0, null, null, 0.0, 0.0, 1.0, 1.0, 0.0, 1)], X.ImgFixed(_aniAssetKey, null, null, 0.0, 0.0, 0.0, 0.0, null, null, 0.0, 0.0, 1.0, 1.0, 0.0, 3), X.ImgFixed("ui.frame.metal", null, null, 0.0, 0.0, 0.0, 0.0, null, null, 144.0, 0.0, 1.0, 1.0, 0.0, 1)[X.ImgFixed("coregame.enemy.green", null, null, 0.0, 0.0, 0.0, 0.0, null, null, 0.0, 0.0, 1.0, 1.0, 0.0, 1)], X.ImgFixed("ui.lawka.sale", null, null, 0.0, 0.0, 0.0, 0.0, Anchor.LeftTop, null, 0.0, 18.0, 1.0, 1.0, 0.0, 1), X.ImgFixed("ui.lawka.discount", null, null, 0.0, 0.0, 0.0, 8.0, Anchor.RightTop, null, -6.0, 6.0, 1.0, 1.0, 0.0, 2)[Txt.HeaderPlayerLvl(L.Fixed("-" + discount + "%"))]], X.HDivFixed(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, Anchor.MiddleBottom, 0.0, 0.0, 2, null)[_hero.Skills.Select((SSkill s) => (s == null) ? Frame.Small("res.skill.cap.small") : Frame.SmallWithTooltip(s)).ToArray()]];
		}
	}
}

/*
 * Builds the body of a timed hero promo inside a dark area. Four equipment slots (head, weapon,
 * chest, feet) surround a rounded frame holding the rewarded hero's portrait, class icon and class
 * name, and a row of the hero's skills sits below. The hero is resolved once, in the constructor,
 * from the promo's first reward.
 */
using System.Linq;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.layout.resource;
using state.promo;
using state.items;
using state;
using state.assetkey;

namespace ui.layout.windows.promo
{
	public class HeroWithEquipmentPromo : BaseTimedHeroPromo
	{
		/// <summary>
		/// Assigned only in the constructor; Rewards must hold at least one entry.
		/// </summary>
		private SHero _hero;

		public HeroWithEquipmentPromo(PromoState promo)
			: base(promo)
		{
			_hero = GameState.OfTypeId<SHero>(promo.LibItem.Rewards[0].TypeId);
		}

		protected override int Height()
		{
			return 852;
		}

		protected override IObj PromoBody(int discount)
		{
			// The left column shows the head and weapon slots, and the right column shows chest
			// and feet. Each slot uses a yellow frame with an x1 level overlay.
			return Area.Dark(U.Content, U.Content)[
				X.VDiv(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, null)[
					X.HDiv(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, null, 1)[
						X.VDiv(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, null)[
							X.Img("ui.equipment.frame.yellow.normal")[X.Img("ui.equipment.item.support.head.normal"), X.Img("ui.equipment.level.x1.normal")],
							X.Img("ui.equipment.frame.yellow.normal")[X.Img("ui.equipment.item.support.weapon.normal"), X.Img("ui.equipment.level.x1.normal")]],
						X.ImgSliced("ui.equipment.frame.rounded", 160.0, 212.0)[
							X.VDiv(null, U.Parent, 0.0, 0.0, 12.0, 0.0, 12.0, Anchor.MiddleTop)[
								X.Img("ui.frame.metal")[X.Img(_hero.AssetKey(AssetSize.Normal))],
								X.HDiv(null, null, 0.0, 0.0, 0.0, 0.0, 4.0, null, 1)[X.Img(_hero.ClassAssetKey), Txt.AhoyAccent(_hero.ClassName)]]],
						X.VDiv(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, null)[
							X.Img("ui.equipment.frame.yellow.normal")[X.Img("ui.equipment.item.support.chest.normal"), X.Img("ui.equipment.level.x1.normal")],
							X.Img("ui.equipment.frame.yellow.normal")[X.Img("ui.equipment.item.support.feet.normal"), X.Img("ui.equipment.level.x1.normal")]]],
					X.HDiv(null, null, 0.0, 0.0, 0.0, 0.0, 12.0, null, 1)[_hero.Skills.Select((SSkill s) => (s == null) ? Frame.Small("res.skill.cap.small") : Frame.SmallWithTooltip(s)).ToArray()]]];
		}
	}
}

/*
 * Builds framed icon elements for items and skills. Hero items (SHeroItem) are drawn as three
 * stacked layers (back, icon and stars) at zOfs -4 to -2 under a frame at zOfs 5, while any other
 * item gets its single icon at -1 under a frame at 2. The Small, Shop and tooltip variants differ
 * only in frame asset, icon size and whether TooltipUtils adds a tap target. SkillFrame shows a
 * capped, locked placeholder for a null skill and otherwise switches between unlocked and locked
 * looks from the skill's NumValue.
 */
using ui.x;
using ui.x.iface;
using ui.q.types;
using state;
using ui.x.prop;
using system.localization;
using state.assetkey;
using ui.x.support;
using state.items;
using ui.layout.utils;
using UnityEngine.Events;

namespace ui.layout.resource
{
	public static class Frame
	{
		public static IObj SmallWithSlash(Item res, int required)
		{
			// Lays out the icon, a 12-unit spacer and the text value/required, e.g. 40/100 for a
			// value of 40 and required 100.
			return X.HDiv()[
				SmallWithTooltip(res),
				ui.q.lego.windows.WinBlock.Spacer(12),
				Txt.Accent(res.ValueFormatted),
				Txt.Accent(L.Fixed("/")),
				Txt.Accent(required)
			];
		}
		public static IObj Small(string assetKey)       { return X.Img("ui.frame.small2", zOfs: 2)[ X.Img(assetKey, zOfs: -1) ]; }
		
		public static IObj SmallWithTooltip(Item item)
		{
			if (item is SHeroItem)
			{
				var skill = (SHeroItem)item;
				return TooltipUtils.WithTooltip(X.Img("ui.frame.small2", zOfs:5), item, 66)[
					X.Img(skill.BackAssetKey   (AssetSize.Small)  , zOfs: -4),
					X.Img(skill.AssetKey       (AssetSize.Small)  , zOfs: -3),
					X.Img(skill.StarsAssetKey  (AssetSize.Small)  , zOfs: -2)
				];
			}
            return TooltipUtils.WithTooltip(X.Img("ui.frame.small2", zOfs: 2) , item, 66)[ X.Img(item.AssetKey (AssetSize.Small), zOfs: -1) ];
        }
		
		public static IObj Small(Item item)
		{
			if (item is SHeroItem)
			{
				var skill = (SHeroItem)item;
				return X.Img("ui.frame.small2", zOfs:5)[
					X.Img(skill.BackAssetKey   (AssetSize.Small)  , zOfs: -4 ),
					X.Img(skill.AssetKey       (AssetSize.Small)  , zOfs: -3),
					X.Img(skill.StarsAssetKey  (AssetSize.Small)  , zOfs: -2)
				];
			}
            return X.Img("ui.frame.small2", zOfs: 2)[ X.Img(item.AssetKey (AssetSize.Small), zOfs: -1) ];
		}
		
		public static IObj Shop(int typeId)
		{
			// Looks the item up by type id in game state, then uses normal-size assets and the
			// larger ability frame.
			Item item = GameState.OfTypeId(typeId);
			if (item is SHeroItem)
			{
				var skill = (SHeroItem)item;
				return TooltipUtils.WithTooltip(X.Img("ui.frame.ability", zOfs:5), item, 66)[
					X.Img(skill.BackAssetKey   (AssetSize.Normal)       , zOfs: -4),
					X.Img(skill.AssetKey       (AssetSize.Normal)       , zOfs: -3),
					X.Img(skill.StarsAssetKey  (AssetSize.Normal)       , zOfs: -2)
				];
			}
            return TooltipUtils.WithTooltip(X.Img("ui.frame.ability", zOfs: 2), item, 66)[ X.Img(item.AssetKey (AssetSize.Normal), zOfs: -1) ];
		}
		
		public static IObj SmallOrGreen(string assetKey, Prop<bool> green)
		{
			// The frame asset is mapped from green, so it swaps to the green frame whenever the
			// property turns true, without rebuilding the element.
			return X.Img(
				green.Map(v => v ? "ui.frame.green" : "ui.frame.small2"),
				zOfs: 2
			)[
				X.ImgFixed(assetKey, zOfs: -1)
			];
		}
	}

	public static class SkillFrame
	{
		public static IObj Normal(SSkill skill, UnityAction handler)
		{
			if (skill == null)
				return X.Img("ui.frame.ability", zOfs: 2)
				[
					X.Img("res.skill.cap.normal", zOfs: -1),
					X.Img("ui.lock.normal", zOfs: 2)
				];

			// Both frames sit in one div with opposite conditions on NumValue: above zero shows
			// the clickable button, and zero shows the same icon with a lock, so for non-negative
			// values exactly one is visible.
			return X.Div()[
				X.Btn("ui.frame.ability", skill.NumValue.Map(v => v > 0), handler, zOfs: 2, handleInput: false)
				[
					X.Img(skill.AssetKey(AssetSize.Normal), zOfs: -1)
				],
				X.Img("ui.frame.ability", skill.NumValue.Map(v => v == 0), zOfs: 2)
				[
					X.Img(skill.AssetKey(AssetSize.Normal), zOfs: -1),
					X.Img("ui.lock.normal", zOfs: 1)
				]
			];
		}
		
		public static IObj Small(SSkill skill)
		{
			if (skill == null)
				return X.Img("ui.frame.small2", zOfs: 2)
				[
					X.Img("res.skill.cap.small", zOfs: -1),
					X.Img("ui.lock.small", zOfs: 2)
				];

			return TooltipUtils.WithTooltip(X.Img("ui.frame.small2", zOfs: 2) , skill, 66)[
				X.Img(skill.AssetKey(AssetSize.Small), zOfs: -1),
				X.Img("ui.lock.small", skill.NumValue.Map(v => v == 0), zOfs: 1)
			];
		}
	}
}

/*
 * Tracks a hero's level and experience. It derives how much experience the next level needs and
 * whether the amount held by item 16 covers it, and it delegates where-to-get sources to item 16.
 */
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroLevels;
using library.requirements;
using state.assetkey;
using state.reject;
using state.utils;
using state.wheretoget;
using system.localization;
using ui.x.prop;
using utils.SimpleJSON;
using static ui.x.prop.Ext;
using static ui.x.prop.AFunc<int>;
using static state.GameState;
using System.Collections.Generic;
using L = global::system.localization.L;


namespace state.items
{
	public class SLevel : SBaseItem<LibraryItemHero>
	{
		public readonly AVar<int> Xp = new AVar<int>(0);
		public Upgradable<HeroLevel> LevelInfo;
		public Prop<int> NeedExp;
		public Prop<int> NextLevelExp;
		public Prop<bool> EnoughExp;

		public SLevel(LibraryItemHero libItem) : base(libItem)
		{
		}

		public override void InitLibItem()
		{
			LevelInfo = new Upgradable<HeroLevel>(LibItem.Levels,
				lvl => lvl.Level,
				NumValue,
				lvl => lvl.Requirements, null);

			var maxLevel = LibItem.Levels.Max(lvl => lvl.Level);
			// Indexed directly by level number; levels absent from the library keep 0 experience.
			var exp = new int[maxLevel + 1];

			LibItem.Levels.ForEach(lvl => exp[lvl.Level] = lvl.Experience);

			// At max level the next cost is 0; otherwise level 3, for example, reads exp[4].
			NextLevelExp = Ext.Map(NumValue, lvl => lvl == maxLevel ? 0 : exp[lvl + 1]);
			NeedExp = Of(Xp, NextLevelExp, (have, next) => next - have);
			// Example: exp[4] of 500 and Xp of 200 give NeedExp 300, which is enough once item 16
			// holds at least 300.
			EnoughExp = AFunc<bool>.Of(OfTypeId(16).NumValue, NeedExp, (total, need) => need <= total);
		}

		public override void UpdateFromJson(JSONNode node)
		{
			NumValue.Set(node["level"].AsInt);
			Xp.Set(node["xp"].AsInt);
		}

		public override string AssetKey(AssetSize size)
		{
			return "res.level." + size.Suffix;
		}

		public override L Name()
		{
			return L.Item.Level.Name;
		}

		public override L Description()
		{
			return L.Item.Level.Description;
		}

		public override List<ItemLocation> WhereToGet(RejectEntry requirement)
		{
			return OfTypeId(16).WhereToGet(requirement);
		}
	}
}
